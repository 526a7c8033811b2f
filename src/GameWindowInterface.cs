/*
 * Garage windows that are opened and closed by their GameWindow value. The static OpenWindow looks
 * the window up in the scene, can first close the others that are open, and stores the caller's
 * callbacks. The instance OpenWindow and CloseWindow then set isActivate and run those callbacks.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>A garage window, opened and closed by its GameWindow name; it runs the opener's callbacks.</summary>
public class GameWindowInterface : MonoBehaviour
{
    public GameWindow window;
    public bool isActivate;
    /// <summary>
    /// These callbacks are replaced on each static OpenWindow call. Passing null clears them.
    /// </summary>
    UnityAction onOpen;
    UnityAction onClose;

    public virtual void OpenWindow()
    {
        isActivate = true;
        if (onOpen != null) onOpen();
    }

    public virtual void CloseWindow()
    {
        isActivate = false;
        if (onClose != null) onClose();
    }

    public static GameWindowInterface GetWindow(GameWindow window)
    {
        foreach (var w in FindObjectsOfType<GameWindowInterface>())
        {
            if (w.window == window) return w;
        }
        return null;
    }

    /// <summary>Opens the window; with closeOthers the other open windows close first.</summary>
    public static GameWindowInterface OpenWindow(GameWindow window, bool closeOthers, UnityAction onOpen = null, UnityAction onClose = null)
    {
        // Only windows marked isActivate are closed, so their onClose callbacks run.
        if (closeOthers)
        {
            foreach (var w in FindObjectsOfType<GameWindowInterface>())
            {
                if (w.window != window && w.isActivate) w.CloseWindow();
            }
        }
        // A window with this value must be in the scene, because GetWindow returns null when none
        // matches.
        var win = GetWindow(window);
        win.onOpen = onOpen;
        win.onClose = onClose;
        win.OpenWindow();
        return win;
    }

    public static void CloseWindow(GameWindow window)
    {
        var win = GetWindow(window);
        // Closing a window that is not in the scene does nothing.
        if (win) win.CloseWindow();
    }
}
