/*
 * Exit prompt buttons: Yes quits the app, No destroys this object, and OnMoreGames opens more
 * games, then closes the prompt.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void OnMoreGames()
    {
        MoreGameButton.OpenMoreGames(false, string.Empty);
        No();
    }

    public void Yes()
    {
        Application.Quit();
    }

    public void No()
    {
        Destroy(gameObject);
    }

}
