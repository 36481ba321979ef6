using UnityEngine;

/// <summary>
/// 角色装配: makes a runner ready for its run — the chosen role, pet and mount, the role's model and
/// animations and its skills — then calls back.
/// </summary>
public class ShipsControl : MonoBehaviour
{
	public delegate void OnPlayerInitCallback();

	[HideInInspector]
	public int playerId;
	[HideInInspector]
	public int petId = -1;
	[HideInInspector]
	public bool isHaveDriver;

	private CharacterControl characterCtrl;

	public void setCharacterContrl(CharacterControl ctrl)
	{
		characterCtrl = ctrl;
	}

	/// <summary>Role, pet and mount (where the level allows one) come from the menu's choices; ids here are 0-based.</summary>
	public void Init(OnPlayerInitCallback callback)
	{
		if (characterCtrl == null) characterCtrl = GetComponent<CharacterControl>();
		playerId = UGameDataManager.getVali(GameData.Role_Id) - DataManagerRole.getIDStart();
		int pet = UGameDataManager.getVali(GameData.Pet_Id);
		petId = DataManagerPetConfig.getDataByID(pet) != null ? pet - DataManagerPetConfig.getIDStart() : -1;
		int driverId = UGameDataManager.getVali(GameData.Driver_Id);
		isHaveDriver = LevelModelManager.Instance.levelData.mount && DataManagerMount.getDataByID(driverId) != null;

		characterCtrl.characterModelCtrl = GetComponentInChildren<PlayerModelController>();
		Instantiate(Resources.Load<GameObject>(WordConfig.PLAYER_MODEL_RESOURCE_PATH + (playerId + 1)), characterCtrl.characterModelCtrl.transform);
		characterCtrl.characterModelCtrl.aniControl.Init(Resources.Load<RuntimeAnimatorController>("AnimatorController/Game/Player" + (playerId + 1) + "Game"));
		characterCtrl.characterModelCtrl.init(characterCtrl, false);
		characterCtrl.Init();
		if (GameControl.instance.skillInf != null)
		{
			GameControl.instance.skillInf.InitSkillPrefab(playerId, petId, driverId, isHaveDriver);
		}
		if (callback != null) callback();
	}
}
