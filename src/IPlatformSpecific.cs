/// <summary>
/// Implemented by components that act when OnPlatformChanged reports a new Platform.
/// </summary>
public interface IPlatformSpecific {
	void OnPlatformChanged(Platform platform);
}
