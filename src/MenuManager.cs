/*
 * Shows a loading panel until the load listener registered with Fzxywi7276gag7045g5384VY fires.
 * Then it shows the main menu, sets the frame rate target to 60 and removes the listener. It also
 * gives UI buttons a way to load a scene by name and to open a URL.
 */
using AnalyticsPack;
using UnityEngine;
using UnityEngine.SceneManagement;


public class MenuManager : MonoBehaviour
{
    public GameObject mainMenu, loadingMenu;
    
    // Start is called before the first frame update
    private void Start()
    {
        mainMenu.SetActive(false);
        loadingMenu.SetActive(true);
        
        Analytics.Instance.CurrentMenu = Menu.MainMenu;
        
        Fzxywi7276gag7045g5384VY.AddOnLoadListener(AdsLoaded);
    }

    /// <summary>
    /// The menu is shown whether success is true or false.
    /// </summary>
    private void AdsLoaded(bool success)
    {
        mainMenu.SetActive(true);
        loadingMenu.SetActive(false);

        if (Application.targetFrameRate != 60)
        {
            Application.targetFrameRate = 60;
        }
        
        Fzxywi7276gag7045g5384VY.RemoveOnLoadListener(AdsLoaded);
    }

    public void LoadLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }

    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }
}
