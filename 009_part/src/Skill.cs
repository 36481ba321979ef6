using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 技能: a cast skill's object. It starts at the player, runs ahead along the player's way for the
/// skill's distance and then goes back to its pool; its rows of objects show one at a time.
/// </summary>
public class Skill : MonoBehaviour
{
	public enum SkillType
	{
		曲线追踪,
		道路推进,
		高空坠落,
		铺金币,
	}

	/// <summary>A row of the skill's objects and the time between two casts of it.</summary>
	[System.Serializable]
	public class SkillObjs
	{
		public float interval = 0.5f;
		public bool useCameraMode;
		public GameObject[] objs;

		public void ShowSkillObjs(int index)
		{
			for (int i = 0; i < objs.Length; i++)
			{
				objs[i].SetActive(i == index);
			}
		}
	}

	public SkillType skillType;
	public int roleAniId;
	public bool useAccEffect;
	public float speed = 30f;

	public SkillObjs curveTrace = new SkillObjs();
	public SkillObjs pushMove = new SkillObjs();
	public SkillObjs fallTrace = new SkillObjs();

	private float distance;
	private float attack;
	private float moved;
	private bool isPlaying;

	public bool IsPlaySkill()
	{
		return isPlaying;
	}

	public int GetCurveObjCount()
	{
		return curveTrace.objs.Length;
	}

	public int GetPushObjCount()
	{
		return pushMove.objs.Length;
	}

	public void InitCurveTraceData(List<GameObject> oldList, float distance, int index, float attack)
	{
		Init(distance, attack);
	}

	public void InitPushData(float distance, float attack)
	{
		Init(distance, attack);
	}

	public void InitFallTraceData(List<GameObject> oldList, float distance, int index, float attack)
	{
		Init(distance, attack);
	}

	public void InitSpreadCoinData(float distance, float attack)
	{
		Init(distance, attack);
	}

	void Init(float distance, float attack)
	{
		this.distance = distance;
		this.attack = attack;
	}

	public void OnStart()
	{
		transform.position = PlayerControl.Instance.trans.position;
		transform.rotation = PlayerControl.Instance.trans.rotation;
		moved = 0f;
		isPlaying = true;
	}

	void Update()
	{
		if (!isPlaying || Master.GameState != GameState.Running) return;
		float step = speed * Time.deltaTime;
		transform.position += transform.forward * step;
		moved += step;
		if (moved >= distance)
		{
			isPlaying = false;
			UResourceManager.ReSpawn(gameObject);
		}
	}
}
