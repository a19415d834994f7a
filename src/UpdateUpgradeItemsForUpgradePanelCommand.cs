/*
 * Rebuilds the upgrade item list for the upgrade screen panel. The first argument says whether to
 * stay on the hub screen, and the second whether this is the tutorial. When staying, open menu
 * panels are hidden first; then the items are built from the upgrade manager and sent with the
 * tutorial flag.
 */
using AssetBundleManagement;

public class UpdateUpgradeItemsForUpgradePanelCommand : AbstractCommand
{
	private UpgradeManager m_upgradeManager;
	private LocalisationData m_localisationData;
    private UpgradeUIItemBuilder m_upgradeUIItemBuilder;
    private AssetVendor m_assetVendor;
    private SpriteRepositoryController m_spriteRepositoryController;


    public UpdateUpgradeItemsForUpgradePanelCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
            : base(a_targetMessage, a_dependancyContainer)
    {
        m_upgradeUIItemBuilder = m_dependancyContainer.Get<UpgradeUIItemBuilder>();
        m_localisationData = m_dependancyContainer.Get<LocalisationData>();
        m_upgradeManager = m_dependancyContainer.Get<UpgradeManager>();
        m_assetVendor = m_dependancyContainer.Get<AssetVendor>();
        m_spriteRepositoryController = m_dependancyContainer.Get<SpriteRepositoryController>();
    }

    protected override void Execute(object[] a_data)
    {
		var l_stayOnHubScreen = (bool)a_data[0];
		var l_isTutorial = (bool)a_data[1];

		// prevents upgrade buttons from being displayed when vehicle is driving away
		if ( l_stayOnHubScreen == true )
		{
			m_messageService.Send( "HIDE_OPEN_MENU_PANELS" );
		}
     
		// This is the same item build as for the delivery success panel; only the message it is
		// sent in differs.
		var l_item = m_upgradeManager.GetUpgradeItems(m_upgradeUIItemBuilder, m_localisationData, m_assetVendor, m_spriteRepositoryController);
		m_messageService.Send("SET_UPGRADE_SCREEN_UPGRADES_PANEL", l_item, l_isTutorial);
	}
}
