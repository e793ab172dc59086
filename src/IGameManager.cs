/// <summary>
/// Defines a three-state lifecycle enum and a manager contract exposing that status and Startup.
/// </summary>
public enum ManagerStatus {
	Shutdown,
	Initializing,
	Started
}

public interface IGameManager {
	ManagerStatus status { get; }

	void Startup();
}
