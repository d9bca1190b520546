using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The flight, cockpit HUD, cameras and controls, driven through the host's commands.
public class FlightTests
{
    [Fact]
    public void Scratch()
    {
        Host.Menu();
        System.IO.File.AppendAllText("/tmp/diag.txt", Host.Run("call MenuController Gamestart", "wait 3") + " TS=" + Time.timeScale);
        foreach (Aircraft a in UnityEngine.Object.FindObjectsOfType<Aircraft>()) System.IO.File.AppendAllText("/tmp/diag.txt", "\n" + "AIR " + a.name + " " + a.gameObject.activeInHierarchy + " " + (a.GetComponent<ChopperController>() != null));
        foreach (HUDEngine a in UnityEngine.Object.FindObjectsOfType<HUDEngine>()) System.IO.File.AppendAllText("/tmp/diag.txt", "\n" + "HUD " + a.name + " " + a.transform.root.name + " air=" + typeof(HUDEngine).GetField("aircraft", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(a) + " cc=" + (typeof(HUDEngine).GetField("chopperController", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(a) != null));
        System.IO.File.AppendAllText("/tmp/diag.txt", Host.Run("call HUDEngine starterPressed 0"));
    }
}
