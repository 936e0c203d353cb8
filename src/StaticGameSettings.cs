using UnityEngine;

/// <summary>
/// Every global setting of game.
/// </summary>
public static class StaticGameSettings
{
	/// <summary>
	/// Rappresent the actual type of game controller (PC or MOBILE)
	/// </summary>
	static public IGameController.CONTROLLERTYPE ControllerType = IGameController.CONTROLLERTYPE.CT_TOUCHDEVICE;
	/// <summary>
	/// Hard mode active?
	/// </summary>
	static public bool HardMode;
	static public int CoinsToAddWithFacebookShare = 10;

	static public bool MusicOn = true;
	static public bool FxOn = true;
	static public float MaxVolume = 0.5f;
	static public bool BannerActive = true;
	static public bool InternetActive = true;
}
