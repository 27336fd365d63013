/// <summary>
/// Connection states implicitly 0 to 3, STATE_UNCONFIGURED first.
/// </summary>
public enum GPConnectionState {
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
};
