// Stands in for the Unity engine: RuntimeAnimatorController, a blank placeholder, or the clips (a state each) a Resources/<path>.controller file lists: {"clips": [{"name", "length", "tag", "events": [{"time", "functionName"}]}]}.
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; internal set; } = new AnimationClip[0];

        internal static RuntimeAnimatorController Parse(string name, string json)
        {
            using (var doc = JsonDocument.Parse(json))
                return new RuntimeAnimatorController
                {
                    name = name,
                    animationClips = doc.RootElement.GetProperty("clips").EnumerateArray().Select(c => new AnimationClip
                    {
                        name = c.GetProperty("name").GetString(),
                        length = c.TryGetProperty("length", out var l) ? l.GetSingle() : 1f,
                        tag = c.TryGetProperty("tag", out var t) ? t.GetString() : null,
                        events = c.TryGetProperty("events", out var e) ? e.EnumerateArray().Select(x => new AnimationEvent { time = x.GetProperty("time").GetSingle(), functionName = x.GetProperty("functionName").GetString() }).ToArray() : new AnimationEvent[0],
                    }).ToArray(),
                };
        }
    }
}
