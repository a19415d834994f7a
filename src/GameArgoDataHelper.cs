using Normeno.SDK.Argo.Models;
using PriraRen.ArgoConfig;

/// <summary>
/// The game's Argo data helper: hands the player's saved progress (GamePlayerData) and wallet and
/// inventory (UserItemsData) to the cloud user, and takes them from it. The saves are read from and
/// written to their files, since boot syncs before the game scene holds them; once the game scene
/// is up its services are given the cloud data too.
/// </summary>
public class GameArgoDataHelper : AbstractArgoDataHelper
{
    /// <summary>
    /// The file GameItemsConfig keeps the user's items in.
    /// </summary>
    private const string USER_ITEMS_DATA_FILE_NAME = "UserItemsData";

    public override void LoadLocalDataIntoUserObject(UserV3 a_user)
    {
        a_user.SetData(new DataFactory<GamePlayerData>(GameConstants.GAME_PLAYER_DATA_FILENAME).Data);
        a_user.SetData(new DataFactory<UserItemsData>(USER_ITEMS_DATA_FILE_NAME).Data);
    }

    /// <summary>
    /// A model the cloud user lacks leaves the local one as it is. GameItemsConfig's Init reloads
    /// the user's items from their file.
    /// </summary>
    public override void SetDataFromCloud(UserV3 a_user)
    {
        GamePlayerData temp_playerData = a_user.GetData<GamePlayerData>();
        if (temp_playerData != null)
        {
            this.SaveFile(GameConstants.GAME_PLAYER_DATA_FILENAME, temp_playerData);

            GamePlayerService temp_gamePlayerService = FindObjectOfType<GamePlayerService>();
            if (temp_gamePlayerService != null)
            {
                temp_gamePlayerService.Data = temp_playerData;
            }
        }

        UserItemsData temp_userItemsData = a_user.GetData<UserItemsData>();
        if (temp_userItemsData != null)
        {
            this.SaveFile(USER_ITEMS_DATA_FILE_NAME, temp_userItemsData);

            GameConfigService temp_gameConfigService = FindObjectOfType<GameConfigService>();
            if (temp_gameConfigService != null)
            {
                temp_gameConfigService.GameItemConfig.Init();
            }
        }
    }

    /// <summary>
    /// Writes without marking the data dirty: it is what the cloud holds.
    /// </summary>
    private void SaveFile<T>(string a_fileName, T a_data) where T : new()
    {
        DataFactory<T> temp_dataFactory = new DataFactory<T>(a_fileName);
        temp_dataFactory.Data = a_data;
        temp_dataFactory.Save();
    }
}
