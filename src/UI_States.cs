/// <summary>
/// The UI states that the game flow switches between; MenuManager and UI_Game implement it.
/// </summary>
public interface UI_States
{
	void Game();
	void Pause();
	void Receipt();
	void WinLose();
	void OpenShop();
}
