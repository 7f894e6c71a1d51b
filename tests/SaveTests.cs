/*
 * Round-trips SaveManager's campaign data through campain.xml in the fresh save folder. A save
 * writes the Saves element, a load rebuilds both elements, a missing file leaves the loaded
 * container untouched, and LoadFromText parses a single Save element.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void CampaignSaveRoundTripsAndMissingFileKeepsOldData()
    {
        string path = World.Fresh();
        var manager = new GameObject("Saves").AddComponent<SaveManager>();
        manager.saveData = new SaveContainer { campainSaver = new[] { new SaveElement(), new SaveElement() } };
        manager.SaveData();
        Assert.Contains("<Saves>", File.ReadAllText(Path.Combine(path, "campain.xml")));

        manager.saveData = null;
        manager.LoadData();
        Assert.Equal(2, manager.saveData.campainSaver.Length);

        File.Delete(Path.Combine(path, "campain.xml"));
        SaveContainer old = manager.saveData;
        manager.LoadData();
        Assert.Same(old, manager.saveData);
        Assert.Single(SaveContainer.LoadFromText("<SaveContainer><Saves><Save/></Saves></SaveContainer>").campainSaver);
    }
}
