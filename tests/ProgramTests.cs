using System;
using System.IO;
using Xunit;

namespace Stavitel.Tests
{
    /// <summary>
    /// Each test writes .in files into a new folder and runs the program's own Main on it. Main
    /// keeps the folder in a static field, so all its tests stay in this one class.
    /// </summary>
    public class ProgramTests
    {
        static string Run(params string[] nameAndText)
        {
            string dir = Path.Combine(Path.GetTempPath(), "stavitel" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            for (int i = 0; i < nameAndText.Length; i += 2)
                File.WriteAllText(Path.Combine(dir, nameAndText[i]), nameAndText[i + 1]);
            typeof(Kostka).Assembly.EntryPoint.Invoke(null, new object[] { new[] { dir } });
            return dir;
        }

        static string[] Output(string dir, string name)
        {
            return File.ReadAllLines(Path.Combine(dir, name));
        }

        [Fact]
        public void TypePFillsFloorsLargestFirstAndDropsTheUnfinishedFloor()
        {
            string dir = Run("p.in", "4 2 P\ng 1x1 3\nb 1x2 4\nr 2x2 2\n");
            Assert.Equal(new[] {
                "4 2 P",
                "1 1 1 R 2x2", "1 3 1 R 2x2",
                "2 1 1 B 1x2", "2 2 1 B 1x2", "2 3 1 B 1x2", "2 4 1 B 1x2" }, Output(dir, "p.39"));
        }

        [Fact]
        public void TypeDWritesARotatedBlockWithItsSidesSwapped()
        {
            string dir = Run("d.in", "3  2 d\nb 1x1 3\nr 1X3 1\n");
            Assert.Equal(new[] { "3 2 D", "1 1 1 R 3x1", "1 1 2 B 1x1", "1 2 2 B 1x1", "1 3 2 B 1x1" }, Output(dir, "d.39"));
        }

        [Fact]
        public void TypePBPassesOverABlockThatRepeatsAColourBesideOrBelow()
        {
            // Floor 1: the second R would touch the first, so B comes. Floor 2: R would stand on
            // the R below in the corner, so B comes.
            string dir = Run("pb.in", "3 1 PB\nr 1x1 3\nb 1x1 2\ng 1x1 1\n");
            Assert.Equal(new[] {
                "3 1 PB",
                "1 1 1 R 1x1", "1 2 1 B 1x1", "1 3 1 R 1x1",
                "2 1 1 B 1x1", "2 2 1 R 1x1", "2 3 1 G 1x1" }, Output(dir, "pb.39"));
        }

        [Fact]
        public void TypeDBKeepsTheEdgeColourRule()
        {
            string dir = Run("db.in", "2 2 db\nr 1x1 4\nb 1x1 4\ng 2x2 1\n");
            Assert.Equal(new[] {
                "2 2 DB",
                "1 1 1 G 2x2",
                "2 1 1 R 1x1", "2 1 2 B 1x1", "2 2 1 B 1x1", "2 2 2 R 1x1",
                "3 1 1 B 1x1", "3 1 2 R 1x1", "3 2 1 R 1x1", "3 2 2 B 1x1" }, Output(dir, "db.39"));
        }

        [Fact]
        public void EveryKnownInputOfAFolderGetsItsOutputAndAnUnknownTypeNone()
        {
            string dir = Run("a.in", "1 1 P\nr 1x1 1\n", "b.in", "1 1 DB\nr 1x1 1\n", "c.in", "1 1 X\nr 1x1 1\n");
            Assert.Equal(new[] { "1 1 P", "1 1 1 R 1x1" }, Output(dir, "a.39"));
            Assert.Equal(new[] { "1 1 DB", "1 1 1 R 1x1" }, Output(dir, "b.39"));
            Assert.False(File.Exists(Path.Combine(dir, "c.39")));
        }
    }
}
