/*
 * Twenty icon choices for notifications, numbered zero (Bell) to nineteen (Wrench) in declaration
 * order.
 */
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon{
	    Bell,
	    Biohazard,
	    Clock,
	    Cloud,
	    Coin,
	    Crown,
        Diamond,
	    Dollar,
	    Event,
	    Gear,
	    Heart,
	    Message,
	    Power,
	    Return,
	    Save,
	    Search,
	    Skull,
	    Star,
	    Sync,
	    Wrench
    }
}
