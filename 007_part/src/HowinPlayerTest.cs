using UnityEngine;
using YAnimation;
using RS;

public class HowinPlayerTest : MonoBehaviour
{
    public float timeCurr;

    public Animator anim;

    void Update()
    {

    }
}
