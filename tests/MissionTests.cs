using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
    [Fact]
    public void Scratch()
    {
        Host.Menu();
        InAppManager.finished("com.studio.helicopter.packall");
        string[] cmds = File.ReadAllLines("/tmp/m5/scratch.txt");
        string o = Host.Run(cmds);
        File.WriteAllText("/tmp/m5/scratch.out", o);
    }
}
