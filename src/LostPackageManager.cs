/*
 * Runs a lost-package challenge. It collects spawn positions from spawn-point events, may show one
 * reused package at a random point once per round, and records a vehicle hit so that a later
 * delivery call turns it into one owned consumable. Once enough consumables are owned the
 * challenge can be claimed; claiming spends them all, locks it and saves the lock time. While
 * locked, each frame compares elapsed time with a cooldown, sends a countdown message once per
 * second, and saves the state as unlocked when the cooldown ends. The cached lock state is
 * refreshed only by GetLockState, UpdateLockState, ClaimChallenge and that cooldown check.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Manages the spawning and collecting of the LostPackage.
/// spawn points are provided by subscribing to the event LostPackageSpawnPoint.OnSpawnPointPlaced.
/// </summary>
public class LostPackageManager : MonoBehaviour
{
	[SerializeField] GameObject m_lostPackagePrefab;
	[SerializeField] TransactionManager m_transactionManager;
	List<Vector3> m_spawnPoints;
	GameObject m_lostPackage;
	float packageYOffset;
	bool m_isPackageCollected;

	private GameConfigService m_gameConfigService;
	private GameBalanceService m_gameBalanceService;
	private GamePlayerService m_gamePlayerService;
	private LockState m_lockState;

	private float m_previousTimeSeconds;
	private MessageService m_messageService;
	private bool m_hasSpawned;

	void Awake()
	{
		m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
		m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
		m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
		m_messageService = ServiceLocator.GetService<MessageService>();
	}

	void Start()
	{
		// Instantiate must run before Reset, because Reset calls SetActive on the package. One
		// instance is created here, then only moved and toggled.
		m_lostPackage = Instantiate(m_lostPackagePrefab, Vector3.zero, Quaternion.identity);
		m_lostPackage.transform.parent = transform;
		m_lostPackage.SetActive(false);
		Reset();
	}

	void OnEnable()
	{
		LostPackageSpawnPoint.OnSpawnPointPlaced += OnSpawnPointPlaced;
		LostPackage.OnVehicleCollision += OnVehicleCollision;
	}

	void OnDisable()
	{
		LostPackageSpawnPoint.OnSpawnPointPlaced -= OnSpawnPointPlaced;
		LostPackage.OnVehicleCollision -= OnVehicleCollision;
	}

	public void SpawnLostPackage()
	{
		// Allows only one spawn attempt per Reset. The flag is set before the lock and chance
		// checks, so a failed roll or a non-UNLOCKED state still uses up the attempt.
		if (m_hasSpawned)
		{
			return;
		}
		m_hasSpawned = true;
		
		if (m_lockState != LockState.UNLOCKED)
		{
			return;
		}

		float spawnChance = m_gameBalanceService.Data.LostBoxChallengeSpawnChancePercentage;
		// Random.value lies in [0,1], and a roll above the balance value skips spawning. A value
		// of 0.3 therefore shows the package on about 30% of attempts.
		float roll = UnityEngine.Random.value;
		if (roll > spawnChance)
		{
			return;
		}
		
		// With no spawn points recorded, the package stays hidden.
		if (m_spawnPoints.Count > 0)
		{
			int randomSpawnIndex = UnityEngine.Random.Range(0, m_spawnPoints.Count);
			Vector3 packagePos = m_spawnPoints[randomSpawnIndex];

			Vector3 actualPosition = new Vector3(packagePos.x, packagePos.y, packagePos.z);

			m_lostPackage.SetActive(true);
			m_lostPackage.transform.position = actualPosition;
			
			m_isPackageCollected = false;
		}
	}

	public void Reset()
	{
		m_lostPackage.SetActive(false);
		m_spawnPoints = new List<Vector3>();
		m_isPackageCollected = false;
		m_hasSpawned = false;
	}

	public bool HasLostBox()
	{
		return m_isPackageCollected;
	}

	public void ProcessDelivered()
	{
		if(m_isPackageCollected)
		{
			GCGameItemReference packageRef = m_gameConfigService.GameConfig.LostPackage;
			GCConsumableGameItem packageData = (GCConsumableGameItem)m_gameConfigService.GameItemConfig.GetItemData(packageRef.m_itemID);
			// Adds one configured package consumable per delivery, which GetState counts toward
			// the claim amount.
			m_gameConfigService.GameItemConfig.PurchaseConsumableItem(packageData, null, 1, true, false);
			
			m_isPackageCollected = false;
		}
	}
	
	public string GetLostPackageWidgetText()
	{
		string numReceived = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<LostPackageConsumable>().ToString();
		string widgetText = $"{numReceived}/{m_gameBalanceService.Data.LostBoxChallengeAmount}";
		return widgetText;
	}

	public void ClaimChallenge(LockState a_lockState)
	{
		// Acts only when the cached state is AVAILABLE, so GetLockState or UpdateLockState must
		// have run after enough packages were owned.
		if (m_lockState == LockState.AVAILABLE)
		{
			int numLostPackageOwned = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<LostPackageConsumable>();
			m_transactionManager.SpendAmountOfItem<LostPackageConsumable>(numLostPackageOwned, Origin.CLAIM_LOST_PACKAGE, true);
			
			m_lockState = LockState.LOCKED;
		
			m_gamePlayerService.Data.LostBoxChallengeState = (int)m_lockState;
			// Stored as a UTC file time, which UpdateLockedState converts back to measure elapsed
			// cooldown.
			m_gamePlayerService.Data.LostBoxChallengeLockStartTime = DateTime.UtcNow.ToFileTimeUtc();
			m_gamePlayerService.Save();
		}
	}

	public LockState GetLockState()
	{
		m_lockState = GetState();
		return m_lockState;
	}

	public void UpdateLockState()
	{
		m_lockState = GetState();
	}

	/// <summary>
	/// Event callback
	/// </summary>
	/// <param name="a_spawnPoint">the newly placed LostPackageSpawnPoint</param>
	void OnSpawnPointPlaced(LostPackageSpawnPoint a_spawnPoint)
	{
		// Events can arrive after OnEnable but before Start's Reset creates the list, so the list
		// is created here if it is missing.
		if (m_spawnPoints == null)
		{
			m_spawnPoints = new List<Vector3>();
		}
		m_spawnPoints.Add(a_spawnPoint.transform.position);
	}

	/// <summary>
	/// event callback
	/// </summary>
	/// <param name="a_package">the Package which the vehicle has collided with</param>
	void OnVehicleCollision(LostPackage a_package)
	{
		// A collision with any package counts. The flag stays true until ProcessDelivered or Reset
		// clears it.
		m_isPackageCollected = true;
		m_lostPackage.SetActive(false);
	}

	void Update()
	{
		CheckChallengeStatus();
	}

	void CheckChallengeStatus()
	{
		if (m_lockState == LockState.LOCKED)
		{
			UpdateLockedState();
		}
	}

	LockState GetState()
	{
		string itemID = m_gameConfigService.GameConfig.LostPackageSlot.m_itemID;
		bool owned = m_gameConfigService.GameItemConfig.IsItemOwned(itemID);
		if (!owned)
		{
			return LockState.UNAVAILABLE;
		}
		
		// Check if locked
		LockState returnState = (LockState)m_gamePlayerService.Data.LostBoxChallengeState;
		// With a claim amount of 5, owning 5 or more packages gives AVAILABLE and owning 4 gives
		// UNLOCKED.
		if (returnState != LockState.LOCKED)
		{
			int amountPackageOwned = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<LostPackageConsumable>();
			int amountToSpend = m_gameBalanceService.Data.LostBoxChallengeAmount;

			if (amountPackageOwned >= amountToSpend)
			{
				// Unlocked but not claimed progress is 100%
				return LockState.AVAILABLE;
			}

			return LockState.UNLOCKED;
		}
		
		return LockState.LOCKED;
	}

	void UpdateLockedState()
	{
		int cooldown = m_gameBalanceService.Data.LostBoxChallengeUnlockTimeSeconds;
		TimeSpan unlockTime = DateTime.UtcNow - DateTime.FromFileTimeUtc(m_gamePlayerService.Data.LostBoxChallengeLockStartTime);
		int currentTimeSeconds = (int)unlockTime.TotalSeconds;

		// Elapsed time is truncated to whole seconds, so the message fires only when the count
		// changes. For example, a cooldown of 3600 with 3599 elapsed sends "00:00:01".
		if (m_previousTimeSeconds != currentTimeSeconds)
		{
			// Once per Second
			m_previousTimeSeconds = currentTimeSeconds;
			int difference = cooldown - currentTimeSeconds;
			string remainingTime = TimeSpan.FromSeconds(difference).ToString();
			m_messageService.Send("UPDATE_LOST_BOX_TIME", remainingTime);
		}

		if (currentTimeSeconds >= cooldown)
		{
			// Leaving LOCKED stops Update from calling this method again.
			m_lockState = LockState.UNLOCKED;
			m_gamePlayerService.Data.LostBoxChallengeState = (int)m_lockState;
			m_gamePlayerService.Save();
			
			m_messageService.Send("UPDATE_LOST_PACKAGE_UI");
		}
	}
}
