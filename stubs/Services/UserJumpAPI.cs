// Stands in for the publisher's agreement-page helper: prints the page it would open.
using UnityEngine;

namespace UserAgent
{
    public static class UserJumpAPI
    {
        public static void jumpUserprivacyPage() { Debug.Log("UserJumpAPI: 打开隐私政策页面"); }
        public static void jumpUserServerPage() { Debug.Log("UserJumpAPI: 打开用户服务协议页面"); }
    }
}
