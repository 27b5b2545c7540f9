using UnityEngine;
using UnityEngine.SceneManagement;
using UniRx;
using System;
using System.Collections;
using Zenject;

/// <summary>
/// This is a singleton which wraps around Unity's <c>SceneManager</c>.
/// Main purpose of this wrapper is to load target scene using Unity's
/// loading screen as the intermediary and to keep track of which scene
/// is the current scene.
/// </summary>
public static class SceneLoaderWrapper {
		/// <summary>
		/// This struct contains all necessary data to be injected to Loading Scene.
		/// Loading Scene should decide when it should ask to unload the previous scene
		/// and load the target scene.
		/// </summary>
		public struct LoadingScreenData {
				public string sceneName;

				public LoadingScreenData(string sceneName) {
						this.sceneName = sceneName;
				}
		}
		/// <summary>
		/// This flag indicates whether this SceneLoaderWrapper 
		/// currently loads a scene or not. True = a scene is
		/// currently loaded, False = otherwise.
		/// </summary>
		public static bool isLoading = false;
		/// <summary>
		/// Written by the default onNext handler during async loads and reset to 0 by the default
		/// onCompleted handler; it stays 0 on synchronous loads.
		/// </summary>
		public static float loadingProgress = 0f;
		/// <summary>
		/// This variable tracks down previous scene name. To unload the previous
		/// scene when needed, this variable is needed to determine which scene should
		/// be unloaded.
		/// </summary>
		private static string previousSceneName = string.Empty;
		/// <summary>
		/// Event that is triggered when any sceneloader starts loading scene through the Loading Scene.
		/// The first param is the name of the previously active target and
		/// the 2nd param is the name of the target scene we want to load to.
		/// </summary>
		public static event Action<string, string> eventOnLoadingStart;
		/// <summary>
		/// Event that is triggered when loading screen has been completed - in other words when the loading screen 
		/// is done loading the destination scene.
		/// </summary>
		public static event Action eventOnLoadingFinish;
		/// <summary>
		/// Action that is used whenever there's no explicit specified handler
		/// when updating Loading Scene progress.
		/// </summary>
		private static Action<float> defaultOnNext = (float progress) => {
				loadingProgress = progress;
		};
		/// <summary>
		/// Action that is used whenever there's no specified handler 
		/// when Loading Scene completes.
		/// </summary>
		private static Action defaultOnCompleted = () => {
				isLoading = false;
				loadingProgress = 0;
		};
		/// <summary>
		/// This action is used whenever there exists an asynchronous operation when loading scene.
		/// It is used to determine wheter we are changing the scene from Loading Scene to the 
		/// designated scene - or from the designated scene to Loading Scene.
		/// </summary>
		private static readonly Action onLoadingSceneComplete = OnLoadingSceneComplete;
		/// <summary>
		/// This is to track the target scene being loaded. 
		/// </summary>
		private static string toLoadSceneName = string.Empty;

		/// <summary>
		/// Targeted scene name which director will load after loading screen
		/// </summary>
		private static string targetLoadingSceneName = string.Empty;

		/// <summary>
		/// Setting for whether to load the target scene asynchronously or not.
		/// </summary>
		private static bool isLoadAsync = false;

		/// <summary>
		/// Thread priority when not loading asynchronously.
		/// </summary>
		private static readonly ThreadPriority normalLoadPriority = ThreadPriority.High;

		/// <summary>
		/// Thread priority when loading asynchronously.
		/// </summary>
		private static readonly ThreadPriority asyncLoadPriority = ThreadPriority.Low;

		public static string ToLoadSceneName {
				get {
						return toLoadSceneName;
				}
		}

		public static bool IsLoadingScene(string sceneName) {
				// Scene name comparisons here are exact and case-sensitive, so a renamed scene
				// must be updated in every literal in this class.
				return sceneName.Equals("03-Loading");
		}

		public static bool IsMatchThreeScene(string sceneName) {
				return sceneName.Equals("05-Match-Three") || sceneName.Equals("07-Match-Three-Event");
		}

		/// <summary>
		/// The last game state and loading view controller are accepted but not used; only the
		/// scene loader decides how the scene is loaded.
		/// </summary>
		public static void LoadEnvironment (ZenjectSceneLoader sceneLoader, GameState lastGameState, LoadingViewController loadingViewController) {
				string sceneName = "04-Environment";
				LoadScene(sceneName, sceneLoader);
		}

		public static void LoadChooseLevel () {
				LoadScene("Choose Level");
		}

		/// <summary>
		/// Loads the match three game scene.
		/// </summary>
		public static void LoadGameplay (ZenjectSceneLoader sceneLoader) {
				string sceneName = "05-Match-Three";
				LoadScene(sceneName, sceneLoader);
		}

		public static void LoadGameplayEvent (ZenjectSceneLoader sceneLoader) {
				string sceneName = "07-Match-Three-Event";
				LoadScene(sceneName, sceneLoader);
		}

		public static void LoadLoadingScreenToScene (string sceneName, ZenjectSceneLoader sceneLoader) {
				// A non-empty target means a loading-screen transition is already pending, so
				// repeated calls are ignored until a non-loading scene finishes loading and clears
				// it.
				if (!String.IsNullOrEmpty(targetLoadingSceneName)) {
						return;
				}

				targetLoadingSceneName = sceneName;

				// Runs when the loading scene's container is built; the data is bound only for
				// AsyncSceneLoader, so other classes in that scene cannot inject it.
				Action<DiContainer> handler = (DiContainer container) => {
						// An unrecognized target still opens the loading scene, but without
						// LoadingScreenData bound and without raising eventOnLoadingStart.
						if (IsSceneRecognized(sceneName)) {
								string currentSceneName = SceneManager.GetActiveScene().name;
								if (eventOnLoadingStart != null) {
										eventOnLoadingStart (currentSceneName, targetLoadingSceneName);
								}
								LoadingScreenData loadScreenData = new LoadingScreenData(sceneName);
								container.BindInstance(loadScreenData).WhenInjectedInto<AsyncSceneLoader>();
						} else {
								Debug.LogErrorFormat("Scene name {0} is not allowed to load using this method overload", sceneName);
						}
				};

				// Posting defers the load to the main thread dispatcher, so the actual scene
				// switch happens after the current call returns.
				MainThreadDispatcher.Post((obj) => {
						LoadScene("03-Loading", sceneLoader, handler);
				}, null);
		}

		public static void LoadLoadingScreenToMatchThree (ZenjectSceneLoader sceneLoader) {
				LoadLoadingScreenToScene("05-Match-Three", sceneLoader);
		}

		/// <summary>
		/// Unloads previous scene from our game, except the <c>Loading Scene</c>.
		/// </summary>
		public static void UnloadPreviousScene () {
				//Don't do anything when previous scene name is not
				//initialized yet.
				if (string.IsNullOrEmpty(previousSceneName)) {
						return;
				}

				// Don't unload when previously loaded scene is
				// the currently active scene.
				if (SceneManager.GetActiveScene().name == previousSceneName) {
						return;
				}

				// Only needed when the loading scene was loaded additively; after a Single load
				// the previous scene is already gone.
				SceneManager.UnloadSceneAsync(previousSceneName);
		}

		/// <summary>
		/// Loads a scene through the Zenject scene loader, with an optional
		/// handler for binding extra data into the loaded scene's container.
		/// </summary>
		/// <param name="sceneName">Name of the scene to be loaded.</param>
		public static void LoadScene (string sceneName, ZenjectSceneLoader sceneLoader, Action<DiContainer> handler = null) {
				// Always have only one target to be loaded.
				// It could happen when initiating Loading Scene,
				// so the callback on Loading screen will attempt to call
				// LoadScene again when its task is done.
				// This additional code is to prevent that.
				if (isLoading) {
						return;
				}

				// Set before anything else so a re-entrant call made during the load is rejected
				// by the check above.
				isLoading = true;

				//Save previous scene name for later use by UnloadPreviousScene().
				previousSceneName = SceneManager.GetActiveScene().name;

				//Initialize target scene name to load
				toLoadSceneName = sceneName;

				//Add hook for determining whether target scene is loaded so we can unload previous scene
				SceneManager.sceneLoaded += OnSceneLoaded;

				//Add or remove extra task when target scene has been loaded
				//It also alters thread priority by game scene.

				SetThreadPriority(isLoadAsync);

				// The loading scene is added on top of the current one so it can cover the switch,
				// while every other scene replaces all loaded scenes.
				bool isLoadingScene = (sceneName=="03-Loading");
				LoadSceneMode mode = isLoadingScene
						? LoadSceneMode.Additive
						: LoadSceneMode.Single;

				if (isLoadAsync) {
						Action actionOnComplete = isLoadingScene
								? onLoadingSceneComplete
								: defaultOnCompleted;
						// Loading-scene loads finish by unloading the previous scene after a
						// delay; other loads only reset the loading flags.
						SubscribeAsyncLoad(sceneLoader.LoadSceneAsync(sceneName, mode, handler), null, actionOnComplete);
				} else {
						sceneLoader.LoadScene(sceneName, mode, handler);
				}
		}

		/// <summary>
		/// Loads a scene without additional handlers for operations
		/// after target scene is loaded
		/// </summary>
		/// <param name="sceneName">Name of the scene to be loaded.</param>
		public static void LoadScene (string sceneName) {
				// Always have only one target to be loaded.
				// It could happen when initiating Loading Scene,
				// so the callback on Loading screen will attempt to call
				// LoadScene again when its task is done.
				// This additional code is to prevent that.
				if (isLoading) {
						return;
				}

				//Save previous scene name for later use by UnloadPreviousScene().
				previousSceneName = SceneManager.GetActiveScene().name;

				//Initialize target scene name to load
				toLoadSceneName = sceneName;

				//Add hook for determining whether target scene is loaded so we can unload previous scene
				SceneManager.sceneLoaded += OnSceneLoaded;
				// Unlike the overload above, the flag is set after the hook is added; nothing
				// between those lines reads it, so the order has no effect here.
				isLoading = true;

				//Add or remove extra task when target scene has been loaded
				//It also alters thread priority by game scene.

				SetThreadPriority(isLoadAsync);

				bool isLoadingScene = (sceneName=="03-Loading");
				LoadSceneMode mode = isLoadingScene
						? LoadSceneMode.Additive
						: LoadSceneMode.Single;

				if (isLoadAsync) {
						Action actionOnComplete = isLoadingScene
								? onLoadingSceneComplete
								: defaultOnCompleted;
						// Goes straight to SceneManager, so no Zenject handler can bind extra data
						// into the new scene.
						SubscribeAsyncLoad(SceneManager.LoadSceneAsync(sceneName, mode), null, actionOnComplete);
				} else {
						SceneManager.LoadScene(sceneName, mode);
				}
		}

		/// <summary>
		/// Checks whether scene name is recognized by SceneLoaderWrapper.
		/// </summary>
		/// <returns><c>true</c>, if scene name is recognized, <c>false</c> otherwise.</returns>
		/// <param name="sceneName">Scene name to be checked.</param>
		public static bool IsSceneRecognized (string sceneName, bool excludeLoading = true) {
				// The loading scene is excluded by default so it can't be picked as the
				// destination of a loading-screen transition.
				bool isSceneRecognized =
						sceneName == "04-Environment" ||
						sceneName == "Choose Level" ||
						sceneName == "06-Periodic-Challenge-Menu" ||
						IsMatchThreeScene (sceneName);

				if (!excludeLoading) {
						isSceneRecognized = isSceneRecognized || 
								sceneName=="03-Loading";
				}

				return isSceneRecognized;
		}

		/// <summary>
		/// Changes the thread priority of unity
		/// Managed thread is used for loading scene asynchoronously
		/// </summary>
		/// <param name="isAsync">If set to <c>true</c> then it uses ThreadPriority.Low, otherwise, it uses ThreadPriority.High </param>
		private static void SetThreadPriority(bool isAsync) {
				Application.backgroundLoadingPriority = isAsync
						? SceneLoaderWrapper.asyncLoadPriority
						: SceneLoaderWrapper.normalLoadPriority;
		}

		/// <summary>
		/// Subscribes the async load operation with IObservable<float>
		/// This is to update progression each time AsyncLoadProgress is triggered
		/// </summary>
		/// <param name="asyncOp">Async op.</param>
		/// <param name="onNext">Event to be triggered on next iteration of async load.</param>
		/// <param name="onCompleted">Event to be triggered when async load operation is complete.</param>
		private static void SubscribeAsyncLoad(AsyncOperation asyncOp, Action<float> onNext=null, Action onCompleted=null) {

				if (onNext == null) {
						onNext = defaultOnNext;
				}

				if (onCompleted == null) {
						onCompleted = defaultOnCompleted;
				}

				Observable.FromCoroutine<float>((obs) => LoadScreenCoroutine(asyncOp, obs)).Subscribe(
						onNext,
						onCompleted
				);
				// Set after subscribing so the scene doesn't activate on its own; the coroutine
				// turns activation back on once progress reaches 0.9.
				asyncOp.allowSceneActivation = false;
		}

		/// <summary>
		/// Coroutine for handling asyncronous scene loading.
		/// It produces progression from 0.0f to 1.0f
		/// </summary>
		/// <param name="asyncOp">Async op.</param>
		/// <param name="obs">Observable for holding value of loading progression</param>
		private static IEnumerator LoadScreenCoroutine (AsyncOperation asyncOp, IObserver<float> obs) {
				while (!asyncOp.isDone) {
						// Progress goes up to about 0.9 while activation is held back, then
						// reaches 1.0 once activation completes.
						obs.OnNext(asyncOp.progress);

						// Loading progress stops at 0.9f,
						// the remaining 0.1f is loading scene activation.
						if (asyncOp.progress >= 0.9f && !asyncOp.allowSceneActivation) {
								// Each object found takes one frame here, so a scene with N
								// objects delays activation by at least N frames.
								foreach (GameObject go in MonoBehaviour.FindObjectsOfType(typeof(GameObject))) {
										if (go.scene.name == toLoadSceneName) {
												go.SendMessage("Awake", SendMessageOptions.DontRequireReceiver);
												go.SendMessage("Start", SendMessageOptions.DontRequireReceiver);
										}
										// This yield is inside the loop, so the frame is skipped
										// even for objects from other scenes.
										yield return null;
								}

								asyncOp.allowSceneActivation = true;
						} else {
								yield return null;
						}
				}
				// Final value after isDone, normally 1.0, so subscribers see completion before
				// OnCompleted.
				obs.OnNext(asyncOp.progress);
				obs.OnCompleted();
		}

		/// <summary>
		/// This callback will be invoked when SceneLoaderWrapper.loadScene asynchronously loads scene having its name == "Loading Scene".
		/// We should not unload the target scene instantly. Instead, we let Loading Scene
		/// to decide when previous scene can be unloaded.
		/// </summary>
		private static void OnLoadingSceneComplete () {
				// The one-second delay keeps the previous scene loaded while the loading scene
				// appears on top of it.
				Observable.Timer(TimeSpan.FromSeconds(1f)).Subscribe((_) => {
						UnloadPreviousScene();
				});
		}

		/// <summary>
		/// Callback when target scene is completely loaded.
		/// Used for Unload previously loaded scene.
		/// </summary>
		/// <param name="scene">Scene.</param>
		/// <param name="loadSceneMode">Load scene mode.</param>
		private static void OnSceneLoaded (Scene scene, LoadSceneMode loadSceneMode) {
				// Return if the targeted scene to unload is not the previously loaded scene yet.
				// This return prevents the callback responding to other scene loading process.
				if (toLoadSceneName != scene.name) {
						return;
				}

				// Only unsubscribe this method whenever we are 100% sure 
				// it is intended the targeted scene to unload has been loaded.
				SceneManager.sceneLoaded -= OnSceneLoaded;

				//Unload previous scene (except loading scene)
				//We let Loading Scene decides when to unload previous scene and to finish loading procedure.
				if (isLoadAsync == false && scene.name == "03-Loading") {
						OnLoadingSceneComplete();
				}

				//Finished loading scene. 
				isLoading = false;

				//Update SceneLoader's information about active scene.

				if (!scene.name.Equals("03-Loading")) {
						// Arriving at the loading scene itself keeps the target name set, so a
						// second transition can't start until the destination has loaded.
						targetLoadingSceneName = string.Empty;

						if (eventOnLoadingFinish != null) {
								eventOnLoadingFinish();
						}
				}
		}
}
