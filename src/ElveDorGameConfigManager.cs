/*
 * Creatable asset that holds one ElveDorGameConfig, serialized privately and exposed read-only
 * through GameConfigData.
 */
using UnityEngine;

[CreateAssetMenu (menuName = "ElveDor 3 Game Config Manager")]
public class ElveDorGameConfigManager : GCGameConfigManagerBase {

	[SerializeField]
	[Space (10)]
	private ElveDorGameConfig m_gameConfigData;

	public ElveDorGameConfig GameConfigData {
		get {
			return m_gameConfigData;
		}
	}

}
