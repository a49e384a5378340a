/*
 * Instantiates prefabs and runs an injector over each new instance, and keeps one player and one
 * camera that later requests reuse. The player and camera paths each remember the prefab and
 * instance they last built. They build a new instance only when the prefab differs, or when the
 * old instance is gone or inactive in the hierarchy. Otherwise the existing player may be moved,
 * and the existing camera may take a new configuration.
 */
using Fenralor.Utils.Entities;
using Fenralor.Utils.Injection;
using Fenralor.Utils.Services;
using UnityEngine;

using Entities = Fenralor.Utils.Entities;
using AI = Fenralor.Utils.AI;

namespace Game{
	public class SpawnService : IService{

		public void Clean()
		{
			
		}

		GameObject _currentPlayerInstance;
		private GameObject CurrentPlayerInstance
		{
			get
			{
				return _currentPlayerInstance;
			}

			set
			{
				_currentPlayerInstance = value;
			}
		}

		GameObject _currentPlayerPrefab;
		private GameObject CurrentPlayerPrefab
		{
			get
			{
				return _currentPlayerPrefab;
			}

			set
			{
				_currentPlayerPrefab = value;
			}
		}

		/// <summary>
		/// Refreshed from the player's service locator on each RequestSpawnPlayer call that ends
		/// with an instance, and null before the first such call.
		/// </summary>
		public Entity LatestPlayerEntity { get; private set; }

		public GameObject RequestSpawnPlayer(GameObject playerPrefab, Vector3 spawnPositionIfNew, Quaternion rotationIfNew, InterfaceInjector injector)
		{
			if (CurrentPlayerPrefab != playerPrefab || CurrentPlayerInstance == null || !CurrentPlayerInstance.activeInHierarchy)
			{
				// The previous player is destroyed before its replacement is spawned, so repeated
				// requests do not stack up players.
				Object.Destroy(CurrentPlayerInstance);
				CurrentPlayerPrefab = playerPrefab;
				CurrentPlayerInstance = SpawnEntity(playerPrefab, spawnPositionIfNew, rotationIfNew, injector);
			}
			else
			{
				// The reused player ignores the position and rotation arguments unless its graphic
				// service has MarkForReposition set. The flag is cleared so the move happens once.
				AI.LocalServices localServices = CurrentPlayerInstance.GetComponentInChildren<AI.LocalServices>();
				AI.GraphicService graphicService = localServices.Locator.Get<AI.GraphicService>();
				if(graphicService != null && graphicService.MarkForReposition)
				{
					graphicService.MarkForReposition = false;
					graphicService.RootObject.transform.position = spawnPositionIfNew;
					graphicService.RootObject.transform.rotation = rotationIfNew;
				}
			}

			if(CurrentPlayerInstance != null)
			{
				AI.LocalServices localServices = CurrentPlayerInstance.GetComponentInChildren<AI.LocalServices>();
				LatestPlayerEntity = localServices.Locator.Get<Entity>();
			}

			return CurrentPlayerInstance;
		}

		GameObject _currentCameraInstance;
		private GameObject CurrentCameraInstance
		{
			get
			{
				return _currentCameraInstance;
			}

			set
			{
				_currentCameraInstance = value;
			}
		}

		GameObject _currentCameraPrefab;
		private GameObject CurrentCameraPrefab
		{
			get
			{
				return _currentCameraPrefab;
			}

			set
			{
				_currentCameraPrefab = value;
			}
		}

		CameraConfiguration _currentCameraConfiguration;
		private CameraConfiguration CurrentCameraConfiguration
		{
			get
			{
				return _currentCameraConfiguration;
			}

			set
			{
				_currentCameraConfiguration = value;
			}
		}

		public GameObject RequestSpawnCamera(GameObject cameraPrefab, CameraConfiguration config, bool forceHardcut, InterfaceInjector injector)
		{
			if(CurrentCameraPrefab != cameraPrefab || CurrentCameraInstance == null || !CurrentCameraInstance.activeInHierarchy)
			{
				Object.Destroy(CurrentCameraInstance);
				CurrentCameraPrefab = cameraPrefab;
				CurrentCameraInstance = SpawnEntity(cameraPrefab, Vector3.zero, Quaternion.identity, injector);
				// Clearing the remembered configuration makes the check below pass for any
				// non-null config. A freshly spawned camera therefore takes its configuration with
				// SetConfiguration rather than a blend.
				CurrentCameraConfiguration = null;
				
				if(CurrentCameraConfiguration != config && CurrentCameraInstance != null)
				{
					AI.LocalServices localServices = CurrentCameraInstance.GetComponentInChildren<AI.LocalServices>();
					if(localServices != null)
					{
						localServices.Locator.Get<OnRailsCamera>().SetConfiguration(config);						
					}
				}
			}
			else if(CurrentCameraConfiguration != config && CurrentCameraInstance != null)
			{
				AI.LocalServices localServices = CurrentCameraInstance.GetComponentInChildren<AI.LocalServices>();
				if(localServices != null)
				{
					if(forceHardcut)
					{
						localServices.Locator.Get<OnRailsCamera>().SetConfiguration(config);
					}
					else
					{
						localServices.Locator.Get<OnRailsCamera>().BlendConfiguration(config);
					}
				}
			}

			// The config is remembered even when no LocalServices was found, so a later identical
			// request will not try to apply it again.
			CurrentCameraConfiguration = config;
			return CurrentCameraInstance;
		}

		public GameObject RequestSpawnEntity(GameObject entityPrefab, InterfaceInjector injector)
		{
			return SpawnEntity(entityPrefab, Vector3.zero, Quaternion.identity, injector);
		}

		public GameObject RequestSpawnEntity(GameObject entityPrefab, Vector3 spawnPosition, Quaternion rotation, InterfaceInjector injector)
		{
			return SpawnEntity(entityPrefab, spawnPosition, rotation, injector);
		}

		/// <summary>
		/// Both public entity requests and the player and camera paths come through here. Injection
		/// runs right after instantiation, so callers always receive an injected instance.
		/// </summary>
		private GameObject SpawnEntity(GameObject entityPrefab, Vector3 spawnPosition, Quaternion rotation, InterfaceInjector injector)
		{
			GameObject instance = (GameObject)Object.Instantiate(entityPrefab, spawnPosition, rotation);
			injector.Inject(instance);
			return instance;
		}

		

		private object context;

	}
}
