using UnityEngine;
using UnityEngine.UI;

public class DataLoader : MonoBehaviour
{
	public CraftingRecipe[] recipes;

	private string[] strLines;
	private string[] strLine;
	private int k;
	private int t;
	private bool b;

	void Update()
	{

	}
}
