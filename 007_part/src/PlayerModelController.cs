using UnityEngine;

/// <summary>
/// 角色模型: a character's model, turning the runner's events into its animator's moves.
/// </summary>
public class PlayerModelController : MonoBehaviour
{
	[HideInInspector]
	public AnimatorControl aniControl;

	void Awake()
	{
		aniControl = GetComponent<AnimatorControl>();
	}

	/// <summary>With isPlayRun the model starts running at once, else it stands until the run starts.</summary>
	public void init(CharacterControl ctrl, bool isPlayRun)
	{
		OnAnimatorPlay(ctrl, isPlayRun ? AnimatorEventType.Run : AnimatorEventType.Stand, 0);
	}

	public void OnAnimatorPlay(CharacterControl ctrl, AnimatorEventType type, int param)
	{
		switch (type)
		{
		case AnimatorEventType.Run: aniControl.playRun(param); break;
		case AnimatorEventType.Stand: aniControl.PlayStand(); break;
		case AnimatorEventType.Attack: aniControl.PlayAttack(param); break;
		case AnimatorEventType.Jump: aniControl.playJump(); break;
		case AnimatorEventType.Roll: aniControl.playRoll(); break;
		case AnimatorEventType.Turn_Left: aniControl.playTurnLeft(param); break;
		case AnimatorEventType.Turn_Right: aniControl.playTurnRight(param); break;
		case AnimatorEventType.HighJump: aniControl.playHighJump(param); break;
		case AnimatorEventType.Fall_To_Ground: aniControl.playFallToGround(); break;
		case AnimatorEventType.Hurt: aniControl.playHurt(); break;
		case AnimatorEventType.Dead: aniControl.playDead(param); break;
		case AnimatorEventType.Driver: aniControl.PlayDriver(param == 0); break;
		}
	}
}
