using System;
using UnityEngine;
using Xunit;

public class MenuTests : Harness
{
    // Job 1: the menu with the energy, Continue off without a save, and the banner.
    [Fact]
    public void StartShowsTheMenu()
    {
        Program.Start();
        Engine.Frame();
        Assert.Contains("Energy: 50/50", Program.Screen());
        Loaded();
        Assert.Contains("Energy: 50/60", Program.Screen());
        Assert.Contains("(Continue, off)", Program.Screen());
        Assert.Contains("[ad] banner shown: defaultBanner", Out.ToString());
    }
}
