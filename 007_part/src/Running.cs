using UnityEngine;

/// <summary>
/// 跑道奔跑: the movement state that runs a character along its ground's current path in one of
/// three lanes; swipes change lane, jump and roll. IsRoadEnd is set once the path's end is reached.
/// </summary>
public class Running : CharacterState
{
	public float jumpHeight = 2.5f;
	public float jumpDuration = 0.7f;
	public float rollDuration = 0.7f;

	[HideInInspector]
	public Ground selfGround;

	private TrackInfo info;
	private float deltaDistance;
	private PlebRunState runState = PlebRunState.正常行走;

	public bool IsRoadEnd { get; private set; }

	/// <summary>Takes up the road at the point nearest the character.</summary>
	public override void Init()
	{
		base.Init();
		selfGround = GroundManager.instance.curGround;
		info = character.GetMoveDirection(Self.position);
		info.shift = character.trackId * playerCtrl.roadWidth;
		IsRoadEnd = false;
	}

	public void SetRunState(PlebRunState state)
	{
		runState = state;
	}

	/// <summary>How far the character ran this frame.</summary>
	public float GetDeltaDistance()
	{
		return deltaDistance;
	}

	/// <summary>Ends a lane change where it is: the lane becomes the nearest one.</summary>
	public void StopShift()
	{
		character.trackId = Mathf.Clamp(Mathf.RoundToInt(info.shift / playerCtrl.roadWidth), -1, 1);
		info.shift = character.trackId * playerCtrl.roadWidth;
		character.isShiftMove = false;
	}

	public override void HandleSwipe(SwipeDir swipeDir)
	{
		switch (swipeDir)
		{
		case SwipeDir.Left:
		case SwipeDir.Right:
			bool isLeft = swipeDir == SwipeDir.Left;
			int next = character.trackId + (isLeft ? -1 : 1);
			if (!character.isCanShift) break;
			int pathState = GetTurnChangePathState(isLeft);
			if (pathState == 0)
			{
				// Switched path: the lane beside, on the new path, is the one taken; info was put on that
				// path at the probe, one road width aside, so the runner moves over from where it is.
				next = Mathf.Clamp(Mathf.RoundToInt(info.shift / playerCtrl.roadWidth), -1, 1);
				info.shift -= (isLeft ? -1f : 1f) * playerCtrl.roadWidth;
			}
			else if (pathState != 1 || next < -1 || next > 1) break;
			character.trackId = next;
			character.isShiftMove = true;
			if (isLeft) playerCtrl.OnTurnLeft(false);
			else playerCtrl.OnTurnRight(false);
			break;
		case SwipeDir.Up:
			if (character.isJump) break;
			character.isRoll = false;
			character.isJump = true;
			character.jumpTime = jumpDuration;
			playerCtrl.OnJump();
			break;
		case SwipeDir.Down:
			// Rolling in the air drops the character at once.
			character.isJump = false;
			character.jumpTime = 0f;
			character.isRoll = true;
			character.rollTime = rollDuration;
			playerCtrl.OnRoll();
			break;
		}
	}

	public override void Move()
	{
		UpdateSpeedMultiper();
		deltaDistance = playerCtrl.currentSpeed * speedMultiplier * Time.deltaTime;
		if (!info.Move(runState == PlebRunState.逆向行走 ? -deltaDistance : deltaDistance)) IsRoadEnd = true;
		float lane = character.trackId * playerCtrl.roadWidth;
		info.shift = Mathf.MoveTowards(info.shift, lane, shiftSpeed * Time.deltaTime);
		character.isShiftMove = info.shift != lane;
		float height = 0f;
		if (character.isJump)
		{
			character.jumpTime -= Time.deltaTime;
			if (character.jumpTime > 0f)
			{
				float t = 1f - character.jumpTime / jumpDuration;
				height = 4f * jumpHeight * t * (1f - t);
			}
			else
			{
				character.isJump = false;
				character.jumpTime = 0f;
				playerCtrl.OnGround();
			}
		}
		Self.rotation = info.rotation;
		Self.position = info.position + Self.up * height;
	}
}
