/*
 * Holds one floor as an X by Y grid of brick references, checks a proposed placement for colour
 * clashes along the floor's outer edge, and writes floors out as text. EdgeColorMatch works on a
 * copy of the grid, so the real floor is untouched. Write lists each brick once at its first cell,
 * and WriteToFile prefixes those lines with the floor number under a header line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Stavitel
{
    class Patro
    {
        // ROZMERY PATRA (vždy v řadě vodorovně)
        public int X;
        public int Y;

        /// <summary>
        /// One cell per unit square; a brick spanning several cells is stored as the same reference
        /// in each, and null means empty.
        /// </summary>
        public Kostka[,] Kostky;

        public Patro(int X, int Y)
        {
            this.X = X;
            this.Y = Y;
            this.Kostky = new Kostka[X, Y];
        }
        /// <summary>
        /// Returns true when placing k at (XX, YY) would give a clash: an outer-edge cell whose
        /// colour equals the cell at the same position on the floor below, or two neighbouring edge
        /// cells of different bricks with the same colour. Interior cells are never examined.
        /// </summary>
        public bool EdgeColorMatch(Kostka k, int XX, int YY, bool rotated, Patro under)
        {
            // Check if k can be placed by copying patro
            Patro p = (Patro)MemberwiseClone();
            // copy of matrix
            try
            {
                // MemberwiseClone copies only the array reference, so the grid is cloned here; the
                // bricks stay shared, and Place writes only into the array, not into them.
                p.Kostky = (Kostka[,])Kostky.Clone();
                k.Place(p, XX, YY, rotated);
            }
            catch(Exception e)
            {
                e.ToString();
            }
            // under is null for the first floor, so only clashes within the floor are checked
            // then.
            if (under != null)
            {
                // Compare kraje
                try
                {
                    // This loop starts at 0 and runs on a floor one cell wide too, so the
                    // corners are compared with the floor below as well.
                    if (X > 0)
                    {
                        for (int i = 0; i < X; i++)
                        {
                            if (p.Kostky[i, 0] != null && under.Kostky[i, 0] != null && p.Kostky[i, 0].Barva == under.Kostky[i, 0].Barva)
                                return true;
                            if (p.Kostky[i, Y - 1] != null && under.Kostky[i, Y - 1] != null && p.Kostky[i, Y - 1].Barva == under.Kostky[i, Y - 1].Barva)
                                return true;
                        }
                    }
                }
                catch (Exception e) { e.ToString(); }

                try
                {
                    if (Y > 1)
                    {
                        // Starts at 1 because cells [0,0] and [X-1,0] were already compared by the
                        // loop above.
                        for (int i = 1; i < Y; i++)
                        {
                            if (p.Kostky[0, i] != null && under.Kostky[0, i] != null && p.Kostky[0, i].Barva == under.Kostky[0, i].Barva)
                                return true;

                            if (p.Kostky[X - 1, i] != null && under.Kostky[X - 1, i] != null && p.Kostky[X - 1, i].Barva == under.Kostky[X - 1, i].Barva)
                                return true;
                        }
                    }
                }
                catch (Exception e) { e.ToString(); }
            }

            // Vodorovný patro
            try
            {
                if (X > 1)
                {
                    for (int i = 1; i < X; i++)
                    {
                        // ReferenceEquals excludes two cells of the same brick, which always share
                        // a colour.
                        if (p.Kostky[i, 0] != null && p.Kostky[i - 1, 0] != null && p.Kostky[i, 0].Barva == p.Kostky[i - 1, 0].Barva && !ReferenceEquals(p.Kostky[i - 1, 0], p.Kostky[i, 0]))
                            return true;

                        if (p.Kostky[i, Y - 1] != null && p.Kostky[i - 1, Y - 1] != null && p.Kostky[i, Y - 1].Barva == p.Kostky[i - 1, Y - 1].Barva && !ReferenceEquals(p.Kostky[i - 1, Y - 1], p.Kostky[i, Y - 1]))
                            return true;

                    }
                }
            }
            catch (Exception e) { e.ToString(); }

            // Svislý patro
            try
            {
                if (Y > 1)
                {
                    for (int i = 1; i < Y; i++)
                    {
                        if (p.Kostky[0, i] != null && p.Kostky[0, i - 1] != null && p.Kostky[0, i].Barva == p.Kostky[0, i - 1].Barva && !ReferenceEquals(p.Kostky[0, i], p.Kostky[0, i - 1]))
                            return true;

                        if (p.Kostky[X - 1, i] != null && p.Kostky[X - 1, i - 1] != null && p.Kostky[X - 1, i].Barva == p.Kostky[X - 1, i - 1].Barva && !ReferenceEquals(p.Kostky[X - 1, i], p.Kostky[X - 1, i - 1]))
                            return true;
                    }
                }
            }
            catch (Exception e) { e.ToString(); }
            return false;
        }

        public string[] Write()
        {
            List<Kostka> doneK = new List<Kostka>();
            List<string> linky = new List<string>();

            // Scans by x then y, so a brick is first met at its lowest-x, lowest-y cell, the cell
            // Place started from. Kostka does not override Equals, so Contains compares
            // references.
            for (int x = 0; x < X; x++)
            {
                for (int y = 0; y < Y; y++)
                {
                    Kostka act = Kostky[x, y];
                    if (!doneK.Contains(act))
                    {
                        doneK.Add(act);
                        // Coordinates are printed 1-based and the colour uppercased; a rotated
                        // brick prints its sides swapped. Example: an unrotated brick 'r' with
                        // A=2, B=1 at cell (0,0) gives "1 1 R 2x1".
                        linky.Add(String.Format(act.rotated ? "{0} {1} {2} {4}x{3}" : "{0} {1} {2} {3}x{4}", x+1, y+1, act.Barva.ToString().ToUpper(), act.A, act.B));
                    }
                }
            }
            return linky.ToArray();
        }

        public static void WriteToFile(string Path, Patro[] patra, string Type, int X, int Y)
        {
            StreamWriter sw = new StreamWriter(Path);
            // Header line "X Y Type", then each brick line prefixed with its 1-based floor index,
            // e.g. "1 1 1 R 2x1".
            sw.WriteLine(String.Format("{0} {1} {2}",X, Y, Type));
            for (int i = 0; i < patra.Length; i++)
            {
                string[] parsed = patra[i].Write();
                foreach(string line in parsed)
                {
                    sw.WriteLine((i + 1) + " " + line);
                }

            }
            sw.Close();
        }
    }
}
