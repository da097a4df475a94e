/*
 * Starts asynchronous scene loads by name, by build index or by reloading the active scene, and
 * shows an optional loading panel while the load runs. The instance is found lazily in the scene
 * and cleared in OnDestroy, so the next scene's manager is found again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
	private static LoadingManager _instance;
	
    public static LoadingManager Instance
	{
		get
		{ 
			if (_instance == null)
            {
				_instance = FindObjectOfType<LoadingManager>();
			}
			return _instance;
		}
	}


	[SerializeField]
	private GameObject loadingPanel;


	void OnDestroy()
	{
		_instance = null;
	}

	public void LoadSceneAsync(string sceneName)
	{
		SceneManager.LoadSceneAsync(sceneName);

		if (loadingPanel != null)
			loadingPanel.SetActive(true);
	}

	public void LoadSceneAsync(int index)
	{
		SceneManager.LoadSceneAsync(index);
		if (loadingPanel != null)
			loadingPanel.SetActive(true);
	}

	public void ReloadSceneAsync()
	{
		SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
		if (loadingPanel != null)
			loadingPanel.SetActive(true);
	}
}
