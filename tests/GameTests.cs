using System;
using System.Linq;
using RENNOTIA;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in engine is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Each test starts from a scene load, as the game does; Localization stays, as in the game.
    public GameTests()
    {
        Engine.LoadScene();
    }

    static T Find<T>() where T : Object
    {
        return Object.FindObjectsOfType<T>()[0];
    }

    [Fact]
    public void ExperienceAtTheThresholdRaisesTheLevel()
    {
        Scenes.Game();
        var experience = ExperienceController.Instance;
        experience.curExp = 14;
        Assert.Equal("14/15", experience.expText.text);
        experience.curExp += 1;
        Assert.Equal(2, experience.curLvl);
        Assert.Equal("等级 2", experience.lvlText.text);
        Assert.Equal("0/20", experience.expText.text);
    }
}
