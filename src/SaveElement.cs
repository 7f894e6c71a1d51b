using System;

/// <summary>
/// One campaign save in SaveContainer's XML array.
/// </summary>
[Serializable]
public class SaveElement
{
}
