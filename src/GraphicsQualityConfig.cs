/*
 * Asset holding the HD graphics requirement settings, one entry for Android and one for iOS.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GraphicsQualityConfig", menuName = "Data/GraphicsQualityConfig")]
public class GraphicsQualityConfig : ScriptableObject
{
	#region Member Variables

	[Header("HD Requirements")] [Space(5)] public PlatformRequirementConfig Android;

	public PlatformRequirementConfig IOS;

	#endregion
}
