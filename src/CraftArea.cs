/*
 * Opens the crafting window with this area's recipe list when Activate is called from outside.
 * Entering the trigger does nothing, and leaving it resets playerData.recList to None.
 */
using UnityEngine;

public class CraftArea : MonoBehaviour
{
    public RecipeList recList;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            Deactivate();
        }
    }

    /// <summary>
    /// Also pauses the game and swaps the playing panel for the inventory's craft view.
    /// </summary>
    public void Activate()
    {
        GameController.Instance.playerData.recList = recList;
        GameController.Instance.SetPause(true);
        GameController.Instance.playingPanel.SetActive(false);
        GameController.Instance.inventoryPanel.SetActive(true);
        GameController.Instance.craftwindow.SetActive(true);
        GameController.Instance.inventorywindow.SetActive(false);
    }

    public void Deactivate()
    {
        GameController.Instance.playerData.recList = RecipeList.None;
    }
}
