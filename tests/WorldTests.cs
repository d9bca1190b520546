using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class WorldTests
{
    readonly ITestOutputHelper o;
    public WorldTests(ITestOutputHelper o) { this.o = o; }
    static GameObject F(string n) { return EngineHost.Objects.FirstOrDefault(g => g.name == n); }
    void P(string n) { GameObject g = F(n); o.WriteLine(n + ": " + (g == null ? "none" : g.activeInHierarchy + " " + g.transform.position + " " + g.transform.eulerAngles + " " + g.transform.localScale)); }

    [Fact]
    public void Probe()
    {
        var sw = System.Diagnostics.Stopwatch.StartNew();
        Host.Start("GameScene");
        o.WriteLine("scene " + sw.ElapsedMilliseconds);
        o.WriteLine(Host.Run("wait 1"));
        string[] names = { "PathToMove(Clone)", "Boat", "whale", "LightManager", "Quad", "ObjectHideWhenFar" };
        foreach (string n in names) P(n);
        o.WriteLine("clouds " + EngineHost.Objects.Count(g => g.name == "Cloud(Clone)") + " " + F("CloudCreating").GetComponent<CloudCreating>().CloudMat.shader.name);
        o.WriteLine(Host.Run("wait 3"));
        foreach (string n in names) P(n);
        o.WriteLine("end " + sw.ElapsedMilliseconds);
    }
}
