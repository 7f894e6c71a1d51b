/*
 * List entry for one recipe: clicking shows it in the RecipeDetails panel, and UpdateText sets its
 * label at the end of the current frame through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecipeItem : MonoBehaviour
{
    public Recipe craftingRecipe;

    [SerializeField]
    private Button _button;
    private Text _text;

    public Button button
    {
        get
        {
            if (_button == null)
            {
                _button = GetComponent<Button>();
            }
            return _button;
        }
    }

    public Text text
    {
        get
        {
            if (_text == null)
            {
                _text = GetComponentInChildren<Text>();
            }
            return _text;
        }
    }

    public void ItemClick()
    {
        RecipeDetails.Instance.Set(craftingRecipe);
    }
    public void UpdateText(string str)
    {
        // StartCoroutine needs this object active; WaitForEndOfFrame resumes after the frame
        // renders.
        StartCoroutine(UpdateTextAfterAFrame(str));
    }
    IEnumerator UpdateTextAfterAFrame(string str)
    {
        yield return new WaitForEndOfFrame();
        text.text = str;
    }
}
