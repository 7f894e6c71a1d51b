/*
 * Caches its Text and the BoxPack instance at start and calls UpdateCount every frame, but that
 * method is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxCounter : MonoBehaviour
{
	BoxPack bp;
	Text text;
	public float CoafSize = 1.000005f;

	void Start()
	{
		text = GetComponent<Text>();
		bp = BoxPack.Instance;
	}

	void Update()
	{
		UpdateCount();
	}

	public void UpdateCount()
	{
	}
}
