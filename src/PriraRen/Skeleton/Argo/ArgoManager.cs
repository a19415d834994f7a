/*
 * Connects the game to the Argo SDK during boot, then keeps local save data and the cloud user
 * record in step. Init loads the persisted ArgoManagerState, hooks the SDK events, and starts SDK
 * init only when the network reports internet. Boot is marked finished on platform ready, when
 * offline, or on init failure unless the version was flagged invalid. Once connected,
 * SyncDataWithArgo either uploads local data (before the first successful save) or sets
 * FETCH_USER_DATA, which Update turns into one GetUserData request. The reply is compared by save
 * time and dirty flag to choose upload, download or a user prompt. ConnectionState also gates
 * leaderboard calls and purchase validation; validations made before connecting are queued and
 * sent after platform ready.
 */
namespace PriraRen.Skeleton.Argo
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using ZALVOTEC.Models;
    using Normeno.SDK.Argo;
    using Normeno.SDK.Argo.Auth;
    using Normeno.SDK.Argo.Models;
    using Normeno.SDK.Argo.Unity;
    using Firebase.Analytics;
    using PriraRen.ArgoConfig;
    using PriraRen.NetworkManager;
    using UnityEngine;

    [RequireComponent(typeof(Amazon.UnityInitializer))]
    [RequireComponent(typeof(ArgoUnitySDK))]
    public class ArgoManager : AbstractBootInstance
    {
        /// <summary>
        /// Drives the sync flow: FETCH_USER_DATA is a request that Update picks up on the next
        /// frame, and AWAITING_USER_DATA marks that request as in flight so it is sent only once.
        /// </summary>
        public enum ConnectionState
        {
            AWAITING_CONNECTION,
            CONNECTED,
            USER_SYNC_REQUIRED,
            USER_SYNCED,
            CONNECTION_FAILED,
            FETCH_USER_DATA,
            AWAITING_USER_DATA,
            GET_USER_DATA_FAILED,
            SAVE_USER_DATA_FAILED,
            SAVING_TO_ARGO,
        }

        /// <summary>
        /// Set in Awake, so the static helpers can reach the manager before Init runs; the last
        /// instance to wake replaces any earlier one.
        /// </summary>
        public static ArgoManager Instance { get; private set; }
        public UserV3 CurrentUser { get { return this.m_currentUser; } }
        public UserV3 CloudUser { get { return this.m_cloudUser; } }
        /// <summary>
        /// Returns default(DateTime) until LoadState has created the state in Init.
        /// </summary>
        public DateTime LastLocalDataSavedToArgoTime { get { return this.m_argoManagerStateDataFactory.Data != null ? this.m_argoManagerStateDataFactory.Data.m_lastSaveDateTime : new DateTime(); } }
        /// <summary>
        /// Returns default(DateTime) until the first successful GetUserData reply has stored a
        /// cloud user.
        /// </summary>
        public DateTime LastCloudDataSaveTime { get { return this.m_cloudUser != null ? this.m_cloudUser.UpdatedAt : new DateTime(); } }

        /// <summary>
        /// Returns an empty string when no SDK component is assigned.
        /// </summary>
        public string GetNewsletterUrl() {
            if (m_argo != null) {
                return m_argo.GetNewsletterUrl();
            }

            return string.Empty;
        }

        /// <summary>
        /// Name handed to DataFactory in LoadState; changing it stops earlier saved sync state from
        /// being read back.
        /// </summary>
        private string m_argoManagerStateDataFactoryFileName = "ArgoManagerStateDataFactory";

        [SerializeField]
        private ArgoUnitySDK m_argo;
        [SerializeField]
        private ArgoFacebookHelper m_argoFacebookHelper;
        private UserV3 m_currentUser;
        private UserV3 m_cloudUser;
        /// <summary>
        /// Providers linked to the account as reported in OnPlatformReady; null until then. Used to
        /// skip a Facebook login that is already linked and to filter newly added providers.
        /// </summary>
        private Dictionary<ArgoAuthFacade.Providers, string> m_currentProviders;
        private DataFactory<ArgoManagerState> m_argoManagerStateDataFactory;
        /// <summary>
        /// Both static delegates are shared by every instance and keep their subscribers across
        /// instances.
        /// </summary>
        private static Action m_onDataChanged = null;
        private static Action m_onUserDataSyncRequired;
        public enum ConflictResolutionState
        {
            USE_LOCAL,
            USE_CLOUD,
        }

        [SerializeField]
        private AbstractArgoDataHelper m_argoDataHelper;
        public Action m_onInvalidVersion;
        public Action m_onForceUpdate;
        public Action m_onUpdateAvailable;
        public Action m_onUpdateIdentifyConflict;
        public Action IdentityChanged;
        public Action<Dictionary<ArgoAuthFacade.Providers, string>> m_onSocialProvidersUpdated;
        /// <summary>
        /// Created lazily by the first ValidatePurchase call made before the SDK is connected;
        /// drained and cleared by TryValidateQueuedReceiptValidations.
        /// </summary>
        public List<QueuedReceiptValidation> m_queuedReceiptValidations;
        /// <summary>
        /// WaitToValidate polls this every frame after platform ready; queued receipts are sent
        /// only once it becomes true.
        /// </summary>
        public bool m_canRunValidation;
        [SerializeField]
        private bool m_editorForceUpdate = false;
        private ConnectionState m_currentConnectionState;
        /// <summary>
        /// Set by OnInvalidVersion; while true, OnInitFailed leaves IsBootFinished false.
        /// </summary>
        private bool m_invalidVersion = false;

        /// <summary>
        /// Every transition is logged, which makes the sync sequence traceable in the console.
        /// </summary>
        public ConnectionState CurrentConnectionState {
            get { return this.m_currentConnectionState; }
            private set {
                this.m_currentConnectionState = value;
                Debug.Log("Argo - current connection state : " + this.m_currentConnectionState);
            }
        }

        /// <summary>
        /// Besides registering for later conflicts, calls the callback at once if a conflict is
        /// already pending, so a listener that subscribes late still sees it.
        /// </summary>
        public static void RegisterOnUserSyncRequiredCallback(Action a_callback) {
            m_onUserDataSyncRequired += a_callback;

            if (Instance != null && Instance.CurrentConnectionState == ConnectionState.USER_SYNC_REQUIRED) {
                a_callback();
            }
        }

        public static void RegisterOnDataChangedCallback(Action a_callback) {
            m_onDataChanged += a_callback;
        }

        /// <summary>
        /// Runs the redundant-data check before anything reads persisted state, since its
        /// ShouldClearCache result is consulted later in WipeCognitoIdOnInit.
        /// </summary>
        private void Awake()
        {
            ArgoRedundantDataCheck.CheckForRedundantData();

            this.CurrentConnectionState = ConnectionState.AWAITING_CONNECTION;
            Instance = this;

        }

        /// <summary>
        /// The state changes to AWAITING_USER_DATA before the fetch starts, so the request is not
        /// repeated next frame, and a callback that sets USER_SYNCED or GET_USER_DATA_FAILED during
        /// the call is not overwritten afterwards.
        /// </summary>
        private void Update()
        {
            if(this.CurrentConnectionState == ConnectionState.FETCH_USER_DATA)
            {
                this.CurrentConnectionState = ConnectionState.AWAITING_USER_DATA;
                this.FetchCloudUserData();
            }
        }

        /// <summary>
        /// State must be loaded before the save listener is added, because SetDataDirty writes into
        /// it. Without a data helper the method returns before subscribing to or initialising the
        /// SDK.
        /// </summary>
        public override void Init()
        {
            // Placeholder user; SaveUserDataArgo replaces it with a freshly filled object on every
            // upload.
            this.m_currentUser = new UserV3();
            this.LoadState();
            DataFactoryEventHelper.AddListenerOnSave(this.SetDataDirty);

            if (this.m_argoDataHelper == null) {
                Debug.LogError("Argo - data helper must be assigned!");
                return;
            }

            // SDK events are subscribed before InitArgo so no completion or failure callback is
            // missed.
            this.CurrentConnectionState = ConnectionState.AWAITING_CONNECTION;
            this.m_argo.OnInitComplete += this.OnPlatformReady;
            this.m_argo.onInitFailed += this.OnInitFailed;
            this.m_argo.OnInvalidVersion += this.OnInvalidVersion;
            this.m_argo.OnForceUpdate += this.OnForceUpdate;
            this.m_argo.OnUpdateAvailable += this.OnUpdateAvailable;

            this.m_argoFacebookHelper.RegisterWithFacebook(this.OnFacebookAuth);

            Debug.Log("** InitArgo **");
            this.InitArgo();
        }

        /// <summary>
        /// Offline, boot is finished without the SDK and the state stays AWAITING_CONNECTION, so
        /// leaderboard calls do nothing and purchase validations are queued.
        /// </summary>
        private void InitArgo() {
            if (NetworkManager.Instance.InternetAvailable()) {
                this.m_argo.Init(this.WipeCognitoIdOnInit());
            } else {
                Debug.Log("Argo - no internet! Not Initialising.");
                this.IsBootFinished = true;
            }
        }

        /// <summary>
        /// True only while no upload has ever succeeded and the redundant-data check asked for the
        /// cache to be cleared; once the first save completes this stays false.
        /// </summary>
        private bool WipeCognitoIdOnInit() {
            return !this.m_argoManagerStateDataFactory.Data.m_initialSaveComplete && ArgoRedundantDataCheck.ShouldClearCache;
        }

        private void OnForceUpdate()
        {
            if(this.m_onForceUpdate != null)
            {
                this.m_onForceUpdate();
            }
        }

        private void OnInvalidVersion () {
            this.m_invalidVersion = true;

            if(this.m_onInvalidVersion != null)
            {
                this.m_onInvalidVersion();
            }
        }
        private void OnUpdateAvailable()
        {
            if(this.m_onUpdateAvailable != null)
            {
                this.m_onUpdateAvailable();
            }
        }

        /// <summary>
        /// Tokens are ignored until the platform is ready or after init failed. A login is
        /// attempted only when the facebook provider is not already linked.
        /// </summary>
        private void OnFacebookAuth(string a_token) {
            if (this.CurrentConnectionState == ConnectionState.AWAITING_CONNECTION || this.CurrentConnectionState == ConnectionState.CONNECTION_FAILED) {
                return;
            }

            if(!m_currentProviders.ContainsKey(ArgoAuthFacade.Providers.facebook))
            {
                m_argo.Login(ArgoAuthFacade.Providers.facebook, a_token, OnSocialLoginSuccess, OnSocialLoginFailure);
            }
        }

        private void OnSocialLoginFailure (HTTPResponse a_response) { }

        /// <summary>
        /// Success and IdentityChange both report facebook as a provider; IdentityChange also
        /// starts the identity resync. IdentityConflict is only passed to listeners, and
        /// TokenExpired is ignored.
        /// </summary>
        private void OnSocialLoginSuccess(ArgoAuthFacade.LoginStatus a_loginStatus)
        {
            switch(a_loginStatus)
            {
                case ArgoAuthFacade.LoginStatus.Success:
                    this.UpdateProvidersWithFacebook();
                    break;
                case ArgoAuthFacade.LoginStatus.IdentityChange:
                    this.UpdateProvidersWithFacebook();
                    this.OnIdentityChanged();
                    break;
                case ArgoAuthFacade.LoginStatus.IdentityConflict:
                    if(this.m_onUpdateIdentifyConflict != null)
                    {
                        this.m_onUpdateIdentifyConflict();
                    }
                    break;
                case ArgoAuthFacade.LoginStatus.TokenExpired:
                    break;
            }
        }

        /// <summary>
        /// The value is an empty string; UpdateSocialProviders drops the entry if facebook is
        /// already in m_currentProviders.
        /// </summary>
        private void UpdateProvidersWithFacebook()
        {
            Dictionary<ArgoAuthFacade.Providers, string> updatedProviders = new Dictionary<ArgoAuthFacade.Providers, string>();
            updatedProviders.Add(ArgoAuthFacade.Providers.facebook, string.Empty);
            this.UpdateSocialProviders(updatedProviders, true);
        }

        /// <summary>
        /// With a_localyUpdated true, listeners receive only providers missing from
        /// m_currentProviders. For example, with current {facebook} and updated {facebook}, they
        /// get an empty dictionary. With false, the full server set is forwarded.
        /// m_currentProviders itself is not changed here.
        /// </summary>
        private void UpdateSocialProviders(Dictionary<ArgoAuthFacade.Providers, string> a_updatedProviders, bool a_localyUpdated = true)
        {
            if(a_localyUpdated)
            {
                Dictionary<ArgoAuthFacade.Providers, string> newProviders = new Dictionary<ArgoAuthFacade.Providers, string>();

                foreach (KeyValuePair<ArgoAuthFacade.Providers, string> provider in a_updatedProviders)
                {
                    if (!this.m_currentProviders.ContainsKey(provider.Key))
                    {
                        newProviders.Add(provider.Key, provider.Value);
                    }
                }

                if (this.m_onSocialProvidersUpdated != null)
                {
                    this.m_onSocialProvidersUpdated(newProviders);
                }
            }
            else
            {
                if (this.m_onSocialProvidersUpdated != null)
                {
                    this.m_onSocialProvidersUpdated(a_updatedProviders);
                }
            }
        }

        private void OnInitFailed() {
            Debug.LogWarning("Argo - Init Failed");

            this.CurrentConnectionState = ConnectionState.CONNECTION_FAILED;
            if (!this.m_invalidVersion) {
                this.IsBootFinished = true;
            }
        }

        /// <summary>
        /// True in every state after a connection, including the GET_USER_DATA_FAILED and
        /// SAVE_USER_DATA_FAILED states, because user-data failures do not block leaderboards.
        /// </summary>
        public bool LeaderboardsAccessible() {
            return this.CurrentConnectionState != ConnectionState.AWAITING_CONNECTION && this.CurrentConnectionState != ConnectionState.CONNECTION_FAILED;
        }

        /// <summary>
        /// When leaderboards are not accessible the request is dropped and neither callback runs.
        /// </summary>
        public void GetLeaderboardScores(string a_leaderboardId, int a_startIndex, int a_length, ArgoUnitySDK.GetSuccessResponse<Leaderboard> a_onSuccess = null, Action<HTTPResponse> a_onFailure = null) {
            if (this.LeaderboardsAccessible()) {
                this.m_argo.GetLeaderboardScores(a_leaderboardId, a_startIndex, a_length, 0, a_onSuccess, a_onFailure);
            }
        }

        public void GetFriendsLeaderboardScores(string a_leaderboardId, int a_startIndex, int a_length, ArgoUnitySDK.GetSuccessResponse<Leaderboard> a_onSuccess = null, Action<HTTPResponse> a_onFailure = null) {
            if (this.LeaderboardsAccessible()) {
                this.m_argo.GetFriendsLeaderboardScores(a_leaderboardId, a_startIndex, a_length, 0, a_onSuccess, a_onFailure);
            }
        }

        public void SaveLeaderboardScore(string[] a_leaderBoardList, float a_score, Action a_onSuccess = null, Action<HTTPResponse> a_onFailure = null) {
            if (this.LeaderboardsAccessible()) {
                this.m_argo.SaveLeaderboardScore(a_leaderBoardList, a_score, a_onSuccess, a_onFailure);
            }
        }

        public void GetLeaderboardConfig(ArgoUnitySDK.GetSuccessResponse<LeaderboardConfig[]> a_onSuccess = null, Action<HTTPResponse> a_onFailure = null) {
            if (this.LeaderboardsAccessible()) {
                this.m_argo.GetLeaderboardsConfig(a_onSuccess, a_onFailure);
            }
        }

        public void GetFromS3(string a_path, string a_fileName, string a_fileExtension, Action<string> a_onSuccess = null, Action<HTTPResponse> a_onFailure = null) {
        }

        /// <summary>
        /// CONNECTED must be set before SyncDataWithArgo, which only schedules a fetch from
        /// CONNECTED or the synced and failed states. Providers are stored first so later Facebook
        /// logins can check them.
        /// </summary>
        private void OnPlatformReady(ArgoUnitySDK.APIStatus a_apiStatus, Dictionary<ArgoAuthFacade.Providers, string> a_providers)
        {
            Debug.Log("Argo - Platform Ready! Boot phase finished.");

            this.IsBootFinished = true;
            this.m_currentProviders = a_providers;
            this.CurrentConnectionState = ConnectionState.CONNECTED;
            FirebaseAnalytics.SetUserId(m_argo.GetUserId());
            this.SyncDataWithArgo();
            this.UpdateSocialProviders(a_providers, false);

            this.StartCoroutine(this.WaitToValidate());
        }

        /// <summary>
        /// After the first save, the out-of-sync flag is persisted before the sync, so the next
        /// fetch goes to a user conflict whatever the timestamps say. Before the first save, only
        /// the listeners are told.
        /// </summary>
        private void OnIdentityChanged() {
            if (this.m_argoManagerStateDataFactory.Data.m_initialSaveComplete) {
                this.m_argoManagerStateDataFactory.Data.m_userIDOutOfSync = true;
                this.SaveState();

                this.SyncDataWithArgo();
            }
            if(this.IdentityChanged != null)
            {
                this.IdentityChanged();
            }
        }

        /// <summary>
        /// Builds a new user from local data through the data helper and uploads it. While
        /// SAVING_TO_ARGO is set, SyncDataWithArgo ignores calls on the post-initial-save path.
        /// </summary>
        public void SaveUserDataArgo()
        {
            this.CurrentConnectionState = ConnectionState.SAVING_TO_ARGO;
            this.m_currentUser = new UserV3();
            this.m_argoDataHelper.LoadLocalDataIntoUserObject(this.m_currentUser);

            this.m_argo.SaveUserData(this.m_currentUser, this.OnSaveUserData, this.OnFailSaveUserData);
            Debug.Log("Argo - Completed ARGO User data save");
        }

        private void FetchCloudUserData()
        {
            Debug.Log("Argo - Attempt to Fetch Cloud User Data");
            this.m_argo.GetUserData(this.OnGetUserData, this.OnFailGetUserData);
        }

        /// <summary>
        /// Does nothing when no manager has woken yet.
        /// </summary>
        public static void TrySyncDataWithArgo () {
            if (Instance == null) {
                return;
            }
            Instance.SyncDataWithArgo();
        }

        /// <summary>
        /// Before any successful upload, local data is uploaded whatever the state. After that, a
        /// fetch is scheduled only from CONNECTED, USER_SYNCED or a failed get or save. Calls in
        /// other states are ignored, which prevents duplicate fetches and leaves a pending conflict
        /// in place.
        /// </summary>
        public void SyncDataWithArgo()
        {
            if (!this.m_argo)
            {
                Debug.LogError("Argo - Sync Data With Argo called but m_argo is null");
                return;
            }
            
            // The Unity bool test on m_argo above is also false for a destroyed component, not
            // only for null.
            if (this.m_argoManagerStateDataFactory.Data.m_initialSaveComplete)
            {
                Debug.Log("Argo - initial Save Complete.");
                if (this.CurrentConnectionState == ConnectionState.CONNECTED
                    || this.CurrentConnectionState == ConnectionState.USER_SYNCED
                    || this.CurrentConnectionState == ConnectionState.GET_USER_DATA_FAILED
                    || this.CurrentConnectionState == ConnectionState.SAVE_USER_DATA_FAILED)
                {
                    this.CurrentConnectionState = ConnectionState.FETCH_USER_DATA;
                }
            }
            else
            {
                this.SaveUserDataArgo();
            }
        }

        /// <summary>
        /// The cloud user is stored first so CloudUser is available to conflict UI. A pending
        /// identity change overrides the timestamp comparison in SyncData.
        /// </summary>
        private void OnGetUserData(UserV3 a_user)
        {
            this.m_cloudUser = a_user;

            if (this.m_argoManagerStateDataFactory.Data.m_userIDOutOfSync)
            {
                Debug.LogWarning("Argo - Cognito ID Out of Sync...");
                this.MarkAsUserDataConflict();
            }
            else
            {
                this.SyncData();
            }
        }

        /// <summary>
        /// The failed state lets a later SyncDataWithArgo call schedule a new fetch.
        /// </summary>
        private void OnFailGetUserData (HTTPResponse a_response) {
            Debug.LogError("Argo - On Fail GetUserData : " + a_response.body);
            this.CurrentConnectionState = ConnectionState.GET_USER_DATA_FAILED;
        }

        /// <summary>
        /// The save time is kept both as a DateTime and as a millisecond timestamp. FinishedSync
        /// then persists them, together with the initial-save flag and the cleared dirty flags.
        /// </summary>
        private void OnSaveUserData (DateTime a_saveDateTime) {
            this.m_argoManagerStateDataFactory.Data.m_lastSaveDateTime = a_saveDateTime;

            this.m_argoManagerStateDataFactory.Data.m_lastSaveTimestamp = DateManager.DateTimeToUnixTimestampMilliseconds(a_saveDateTime);
            if (!this.m_argoManagerStateDataFactory.Data.m_initialSaveComplete) {
                this.m_argoManagerStateDataFactory.Data.m_initialSaveComplete = true;
            }
            this.FinishedSync();

            this.CurrentConnectionState = ConnectionState.USER_SYNCED;
        }

        private void OnFailSaveUserData(HTTPResponse a_response)
        {
            Debug.LogWarning("Argo - On Fail Save User Data : " + a_response.body);
            this.CurrentConnectionState = ConnectionState.SAVE_USER_DATA_FAILED;
        }

        public void LogOut()
        {
            
        }

        #region Data-Sync
        /// <summary>
        /// m_lastSaveDateTime is rebuilt from the millisecond timestamp on every load, so the
        /// timestamp is the value that carries the save time across sessions.
        /// </summary>
        private void LoadState () {
            this.m_argoManagerStateDataFactory = new DataFactory<ArgoManagerState>(this.m_argoManagerStateDataFactoryFileName);
            this.m_argoManagerStateDataFactory.Data.m_lastSaveDateTime = DateManager.UnixTimeStampMillisecondsToDateTime(this.m_argoManagerStateDataFactory.Data.m_lastSaveTimestamp);
        }

        private void SaveState () {
            this.m_argoManagerStateDataFactory.Save();
        }

        /// <summary>
        /// Fills m_currentUser with local data so a conflict prompt can compare it against
        /// CloudUser, then notifies the sync-required listeners.
        /// </summary>
        private void MarkAsUserDataConflict () {
            Debug.LogWarning("Argo - MarkAsUserDataConflict");
            this.m_argoDataHelper.LoadLocalDataIntoUserObject(this.m_currentUser);

            this.CurrentConnectionState = ConnectionState.USER_SYNC_REQUIRED;

            if (m_onUserDataSyncRequired != null) {
                m_onUserDataSyncRequired();
            }
        }

        /// <summary>
        /// Compares the last known save time with the cloud UpdatedAt. For example, with local
        /// 10:00 and cloud 10:00, dirty data is uploaded and clean data is already synced. With
        /// local 10:00 and cloud 10:05, dirty data needs the user to choose and clean data is
        /// downloaded.
        /// </summary>
        private void SyncData () {
            if (DateTime.Compare(this.m_argoManagerStateDataFactory.Data.m_lastSaveDateTime, this.m_cloudUser.UpdatedAt) == 0) {
                if (this.m_argoManagerStateDataFactory.Data.m_dataDirty) {
                    this.ResolveDataConflict(ConflictResolutionState.USE_LOCAL);
                } else {
                    this.CurrentConnectionState = ConnectionState.USER_SYNCED;
                }
            } else {
                if (this.m_argoManagerStateDataFactory.Data.m_dataDirty) {
                    this.MarkAsUserDataConflict();
                } else {
                    this.ResolveDataConflict(ConflictResolutionState.USE_CLOUD);
                }
            }
        }

        /// <summary>
        /// Only acts while a conflict is pending; otherwise the call is ignored.
        /// </summary>
        public void ResolveConflictToCloud () {
            if (CurrentConnectionState == ConnectionState.USER_SYNC_REQUIRED) {
                this.ResolveDataConflict(ConflictResolutionState.USE_CLOUD);
            }
        }
        
        public void ResolveConflictToLocal () {
            if (CurrentConnectionState == ConnectionState.USER_SYNC_REQUIRED) {
                this.ResolveDataConflict(ConflictResolutionState.USE_LOCAL);
            }
        }

        /// <summary>
        /// USE_CLOUD writes the cloud data locally and adopts the cloud UpdatedAt as the last save
        /// time, so the next SyncData sees equal times and no dirty flag. It then notifies
        /// data-changed listeners.
        /// </summary>
        private void ResolveDataConflict (ConflictResolutionState a_conflictResolutionState) {
            switch (a_conflictResolutionState) {
                case ConflictResolutionState.USE_LOCAL:
                    this.SaveUserDataArgo();

                    break;
                case ConflictResolutionState.USE_CLOUD:
                    this.m_argoDataHelper.SetDataFromCloud(this.m_cloudUser);

                    this.m_argoManagerStateDataFactory.Data.m_lastSaveDateTime = this.m_cloudUser.UpdatedAt;
                    this.m_argoManagerStateDataFactory.Data.m_lastSaveTimestamp = DateManager.DateTimeToUnixTimestampMilliseconds(this.m_cloudUser.UpdatedAt);
                    this.FinishedSync();

                    this.CurrentConnectionState = ConnectionState.USER_SYNCED;

                    if (m_onDataChanged != null) {
                        m_onDataChanged();
                    }

                    break;
            }
        }

        /// <summary>
        /// Clears both sync flags and persists the state, including any save time just recorded.
        /// </summary>
        private void FinishedSync () {
            this.m_argoManagerStateDataFactory.Data.m_dataDirty = false;
            this.m_argoManagerStateDataFactory.Data.m_userIDOutOfSync = false;

            this.SaveState();
        }

        /// <summary>
        /// Registered in Init for every DataFactory save, so any local save marks the data as
        /// needing upload.
        /// </summary>
        private void SetDataDirty () {
            this.m_argoManagerStateDataFactory.Data.m_dataDirty = true;

            this.SaveState();
        }
        #endregion


        /// <summary>
        /// Returns an empty string and logs an error when no SDK component is assigned.
        /// </summary>
        public string GetUserID () {
            if (this.m_argo) {
                return this.m_argo.GetUserId();
            } else {
                Debug.LogError("Argo - No system available - No CognitoID available");
            }

            return string.Empty;
        }

        /// <summary>
        /// Before connecting, the receipt is always queued. If a_shouldCallFailOnError is true, the
        /// caller also gets an immediate failure with statusCode -1, and the queued call can still
        /// invoke onSuccess or onFailure later.
        /// </summary>
        public void ValidatePurchase(string a_unityReceipt, Action<string> onSuccess = null, Action<HTTPResponse> onFailure = null, bool a_shouldCallFailOnError = false) {

            if(this.CurrentConnectionState == ConnectionState.AWAITING_CONNECTION || this.CurrentConnectionState == ConnectionState.CONNECTION_FAILED)
            {
                Debug.LogError("Argo - Unable to validate - Argo not ready");

                HTTPResponse failure = new HTTPResponse();
                failure.body = "Unable to validate - Argo not ready";
                failure.unityError = "Unable to validate - Argo not ready";
                failure.statusCode = -1;

                if(a_shouldCallFailOnError && onFailure != null)
                {
                    onFailure(failure);
                }

                if(this.m_queuedReceiptValidations == null)
                {
                    this.m_queuedReceiptValidations = new List<QueuedReceiptValidation>();
                }

                this.m_queuedReceiptValidations.Add(new QueuedReceiptValidation() { m_unityReceipt = a_unityReceipt, onSuccess = onSuccess, onFailure = onFailure });
            }
            else
            {
                this.m_argo.SavePurchase(a_unityReceipt, onSuccess, onFailure);
            }
        }

        /// <summary>
        /// Sends every queued receipt with its original callbacks, then empties the list.
        /// </summary>
        private void TryValidateQueuedReceiptValidations()
        {
            if(this.m_queuedReceiptValidations == null)
            {
                return;
            }

            foreach(QueuedReceiptValidation queued in this.m_queuedReceiptValidations)
            {
                Debug.Log("Argo - Ran queued receipt validation");
                this.m_argo.SavePurchase(queued.m_unityReceipt, queued.onSuccess, queued.onFailure);
            }
            this.m_queuedReceiptValidations.Clear();
        }

        /// <summary>
        /// Started only from OnPlatformReady. It polls each frame until m_canRunValidation is true,
        /// then waits for the end of that frame before sending.
        /// </summary>
        private IEnumerator WaitToValidate()
        {
            while(!m_canRunValidation)
            {
                yield return null;
            }

            yield return new WaitForEndOfFrame();
            this.TryValidateQueuedReceiptValidations();
        }

        /// <summary>
        /// The reward calls are passed straight to the SDK with no connection-state check.
        /// </summary>
        public void GetRewards(Action<PlayerReward[]> a_onSuccess = null, Action<HTTPResponse> a_onFailure = null) {
            this.m_argo.GetRewards(a_onSuccess, a_onFailure);
        }

        public void RequestReward (RequestPlayerReward a_rewardRequest, Action<string> a_onSuccess = null, Action<HTTPResponse> a_onFailure = null) {
            this.m_argo.RequestReward(a_rewardRequest, a_onSuccess, a_onFailure);
        }

        public void ClaimReward (PlayerReward a_reward, Action<string> a_onSuccess = null, Action<HTTPResponse> a_onFailure = null) {
            this.m_argo.ClaimReward(a_reward, a_onSuccess, a_onFailure);
        }
    }

    /// <summary>
    /// Persisted sync bookkeeping, loaded in LoadState and written by SaveState.
    /// </summary>
    [Serializable]
    public class ArgoManagerState
    {
        /// <summary>
        /// Set by any local DataFactory save and cleared once a sync finishes.
        /// </summary>
        public bool m_dataDirty;
        /// <summary>
        /// Set after a login identity change; it forces the next fetched cloud data into a user
        /// conflict.
        /// </summary>
        public bool m_userIDOutOfSync;
        /// <summary>
        /// Becomes true after the first successful upload; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool m_initialSaveComplete;
        /// <summary>
        /// Milliseconds since the Unix epoch of the last upload or adopted cloud save;
        /// m_lastSaveDateTime is rebuilt from it on load.
        /// </summary>
        public double m_lastSaveTimestamp;
        public DateTime m_lastSaveDateTime;
    }


    /// <summary>
    /// A receipt and its callbacks held until the SDK is connected.
    /// </summary>
    public class QueuedReceiptValidation
    {
        public string m_unityReceipt;
        public Action<string> onSuccess;
        public Action<HTTPResponse> onFailure;
    }
}
