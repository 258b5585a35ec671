/*
 * Reads every .in file in the directory given on the command line, builds a list of bricks from it
 * and packs them greedily into floors of the stated size, writing the result beside the input.
 * Bricks are sorted by area, largest first. Each Vez method repeatedly takes the first empty cell
 * of the current floor, places the first remaining brick that fits there, and starts a new floor
 * when the current one is full. PB and DB also reject a brick that would create an edge colour
 * clash. Packing stops at the first empty cell no remaining brick can fill.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Stavitel
{
    class Program
    {
        public static string path = "";
        /// <summary>
        /// Shared by every Kostka constructor for its debug number.
        /// </summary>
        public static Random rnd = new Random();

        static void Main(string[] args)
        {
            // Arguments are joined with spaces, so a directory path split into several arguments
            // at unquoted spaces is rebuilt.
            path = string.Join(" ", args);

            string[] InFiles = Directory.GetFiles(path, "*.in");

            for (int i = 0; i < InFiles.Length; i++)
            {
                // Beru .in soubor ( první vstup: seznam všech kostek )
                StreamReader Input = new StreamReader(InFiles[i]);
                string prvni_info = Input.ReadLine();
                // Empty tokens are dropped so runs of spaces between fields are accepted. The
                // header gives the two floor sizes and the floor type; the type is lowercased so
                // "P" and "p" select the same method.
                string[] prvni_info_parsed = prvni_info.Split(new char[] { ' ' }).Where(item => item != "").ToArray();
                // int [rozmer X] [rozmer Y] [typ patra] 
                int X = int.Parse(prvni_info_parsed[0]);
                int Y = int.Parse(prvni_info_parsed[1]);
                string typpatra = prvni_info_parsed[2].ToLower();

                // Vytvořím patřičné množství kostek
                List<Kostka> kostky = new List<Kostka>();
                string line = "";
                while ((line = Input.ReadLine()) != null)
                {
                    // Lowercasing lets the size separator match when written as 'X' too, and
                    // stores the colour as a lowercase letter that Patro.Write uppercases again.
                    // Each line is "colour AxB count", e.g. "r 2x1 3" adds three separate 2x1
                    // bricks.
                    line = line.ToLower();                
                    // Projdu celý řádek - [písmeno] [rozměry] [počet]  
                    string[] items = line.Split(new char[] { ' ' }).Where(item => item != "").ToArray();
                    // Převést rozměry atd.
                    string[] rozmery = (items[1]).Split(new char[] { 'x' });
                    int todo = int.Parse(items[2]);
                    while(todo > 0)
                    {
                        kostky.Add(new Kostka(items[0][0], int.Parse(rozmery[0]), int.Parse(rozmery[1])));
                        todo--;
                    }
                    
                }
                Input.Close();

                // LINQ orderby is stable, so bricks of equal area keep their file order. The query
                // is deferred and evaluated again each time a Vez method enumerates it.
                var ordered_kostky = from item in kostky
                                     orderby item.A * item.B descending
                                     select item;

                switch (typpatra)
                {
                    // An unrecognised floor type produces no output file.
                    default:
                        break;
                    case "p":
                        VezP(ordered_kostky, X, Y, InFiles[i]);
                        break;
                    case "pb":
                        VezPB(ordered_kostky, X, Y, InFiles[i]);
                        break;
                    case "d":
                        VezD(ordered_kostky, X, Y, InFiles[i]);
                        break;
                    case "db":
                        VezDB(ordered_kostky, X, Y, InFiles[i]);
                        break;
                }
            }
              
        }

        static void VezP(IEnumerable<Kostka> kostky, int X, int Y, string file)
        { 
            Patro patrotmp = new Patro(X, Y);
            List<Patro> patra = new List<Patro>();

            int XX;
            int YY;

            while (true)
            {
                // The floor is full; it is stored and an empty one is started. The loop only ends
                // at the break below.
                if (!GetFreePositionP(patrotmp, out XX, out YY))
                {
                    // Nové patro
                    patra.Add(patrotmp);
                    patrotmp = new Patro(X, Y);
                    continue;
                }
                bool rotated = false;
                Kostka found = null;

                try
                {
                    // First stops at the first brick whose IsFitting returns true, so the captured
                    // rotated holds that brick's orientation. When nothing fits or no bricks
                    // remain, First throws InvalidOperationException, which becomes null here.
                    found = kostky.First(item => item.IsFitting(patrotmp, XX, YY, out rotated));
                }
                catch { found = null; }
                // 1 = vodorovně = sirka(A) x vyska(B)
                // 2 = svisle = sirka(B) x vyska(A)
                
                if (found != null)
                {                 
                    // Placnu ji
                    found.Place(patrotmp, XX, YY, rotated);
                    found.rotated = rotated;
                    // Removes the placed brick by reference; each placement wraps the sequence in
                    // one more lazy filter, so every later enumeration re-sorts and re-filters the
                    // whole original list.
                    var neexist = from item in kostky
                                  where !ReferenceEquals(item, found)
                                  select item;

                    kostky = neexist;
                }
                else
                {
                    // The floor being filled when the loop ends is never added to the list, so
                    // only completely filled floors are written.
                    break;
                }
            }
            // The output file keeps the input name with its extension changed to ".39".
            Patro.WriteToFile(Path.ChangeExtension(file, ".39"), patra.ToArray(), "P", X, Y);
        }

        /// <summary>
        /// Same greedy packing as VezP; only the type label written to the header differs.
        /// </summary>
        static void VezD(IEnumerable<Kostka> kostky, int X, int Y, string file)
        {
            Patro patrotmp = new Patro(X, Y);
            List<Patro> patra = new List<Patro>();

            int XX;
            int YY;

            while (true)
            {
                if (!GetFreePositionP(patrotmp, out XX, out YY))
                {
                    // Nové patro
                    patra.Add(patrotmp);
                    patrotmp = new Patro(X, Y);
                    continue;
                }
                bool rotated = false;
                Kostka found = null;

                try
                {
                    found = kostky.First(item => item.IsFitting(patrotmp, XX, YY, out rotated));
                }
                catch { found = null; }
                // 1 = vodorovně = sirka(A) x vyska(B)
                // 2 = svisle = sirka(B) x vyska(A)

                if (found != null)
                {
                    // Placnu ji
                    found.Place(patrotmp, XX, YY, rotated);
                    found.rotated = rotated;
                    var neexist = from item in kostky
                                  where !ReferenceEquals(item, found)
                                  select item;

                    kostky = neexist;
                }
                else
                {
                    break;
                }
            }
            Patro.WriteToFile(Path.ChangeExtension(file, ".39"), patra.ToArray(), "D", X, Y);
        }

        static void VezPB(IEnumerable<Kostka> kostky, int X, int Y, string file)
        {
            List<Patro> Patra = new List<Patro>();
            Patro patrotmp = new Patro(X, Y);

            int XX;
            int YY;

            while (true)
            {
                if (!GetFreePositionP(patrotmp, out XX, out YY))
                {
                    // Nové patro
                    Patra.Add(patrotmp);
                    patrotmp = new Patro(X, Y);
                    continue;
                }
                bool rotated = false;
                Kostka found = null;

                try
                {
                    found = kostky.First(item =>
                    {
                        bool fitting = item.IsFitting(patrotmp, XX, YY, out rotated);
                        if (!fitting)
                            return false;
                        // The floor below is the last completed one; for the first floor there is
                        // none, and only in-floor clashes count.
                        Patro under = (Patra.Count > 0)?Patra[Patra.Count - 1]:null;
                        // The edge check runs only after IsFitting succeeds, so Place inside
                        // EdgeColorMatch stays within bounds. A clashing brick is skipped and the
                        // next brick in the order is tried at the same cell.
                        return !patrotmp.EdgeColorMatch(item, XX, YY, rotated, under);
                    });
                }
                catch { found = null; }
                // 1 = vodorovně = sirka(A) x vyska(B)
                // 2 = svisle = sirka(B) x vyska(A)

                if (found != null)
                {
                    // Placnu ji
                    found.Place(patrotmp, XX, YY, rotated);
                    found.rotated = rotated;
                    var neexist = from item in kostky
                                  where !ReferenceEquals(item, found)
                                  select item;

                    kostky = neexist;
                }
                else
                {
                    break;
                }
            }
            Patro.WriteToFile(Path.ChangeExtension(file, ".39"), Patra.ToArray(), "PB", X, Y);

        }

        /// <summary>
        /// Same as VezPB except for the "DB" label written to the header.
        /// </summary>
        static void VezDB(IEnumerable<Kostka> kostky, int X, int Y, string file)
        {
            List<Patro> Patra = new List<Patro>();
            Patro patrotmp = new Patro(X, Y);

            int XX;
            int YY;

            while (true)
            {
                if (!GetFreePositionP(patrotmp, out XX, out YY))
                {
                    // Nové patro
                    Patra.Add(patrotmp);
                    patrotmp = new Patro(X, Y);
                    continue;
                }
                bool rotated = false;
                Kostka found = null;

                try
                {
                    found = kostky.First(item =>
                    {
                        bool fitting = item.IsFitting(patrotmp, XX, YY, out rotated);
                        if (!fitting)
                            return false;
                        Patro under = (Patra.Count > 0) ? Patra[Patra.Count - 1] : null;
                        return !patrotmp.EdgeColorMatch(item, XX, YY, rotated, under);
                    });
                }
                catch { found = null; }
                // 1 = vodorovně = sirka(A) x vyska(B)
                // 2 = svisle = sirka(B) x vyska(A)

                if (found != null)
                {
                    // Placnu ji
                    found.Place(patrotmp, XX, YY, rotated);
                    found.rotated = rotated;
                    var neexist = from item in kostky
                                  where !ReferenceEquals(item, found)
                                  select item;

                    kostky = neexist;
                }
                else
                {
                    break;
                }
            }
            Patro.WriteToFile(Path.ChangeExtension(file, ".39"), Patra.ToArray(), "DB", X, Y);
        }

        /// <summary>
        /// Returns the first null cell in x-then-y order, which becomes the corner where the next
        /// brick starts. When every cell is filled it sets both outputs to -1 and returns false.
        /// </summary>
        static bool GetFreePositionP(Patro patro, out int X, out int Y)
        {
            // Projede patro od vrchu (od [0,0]), a najde nejbližší možnou pozici pro umístění kostky.
            for (int x = 0; x < patro.Kostky.GetLength(0); x++)
            {
                for (int y = 0; y < patro.Kostky.GetLength(1); y++)
                {                
                    if (patro.Kostky[x,y] == null)
                    {
                        // Tady je volno
                        X = x;
                        Y = y;
                        return true; // True = zkus najít kostku, která sem padne
                    }
                }
            }
            X = Y = -1;
            return false; // Patro je už plné
        }

        
    }
}
