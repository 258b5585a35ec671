/*
 * Models one rectangular brick with a colour letter and sides A and B, and tests and records its
 * placement on a floor grid. IsFitting checks for an empty, in-bounds rectangle at a cell, first
 * unrotated (A along the first index, B along the second) and then rotated. Place then writes the
 * same brick reference into every covered cell.
 */
namespace Stavitel
{
    class Kostka
    {
        /// <summary>
        /// Random value 0 to 99 drawn from the shared Program.rnd at construction; it appears only
        /// in ToString, where it tells apart bricks of equal size.
        /// </summary>
        private int rnd;
        public char Barva;
        public int A;
        public int B;
        /// <summary>
        /// Set by the callers after placing, not by Place; Patro.Write reads it to print the sides
        /// as BxA.
        /// </summary>
        public bool rotated = false;

        public Kostka(char Barva, int A, int B)
        {
            this.Barva = Barva;
            this.A = A;
            this.B = B;
            rnd = Program.rnd.Next(100);
        }

        public void Place(Patro p, int X, int Y, bool Rotated)
        {
            // No bounds check: a rectangle running past the grid throws IndexOutOfRangeException,
            // so callers test IsFitting at the same cell first or catch the exception.
            if (!Rotated)
            {
                for (int i = X; i < X + A; i++)
                {
                    for (int j = Y; j < Y + B; j++)
                    {
                        p.Kostky[i, j] = this;
                    }
                }
            }
            else
            {
                for (int i = X; i < X + B; i++)
                {
                    for (int j = Y; j < Y + A; j++)
                    {
                        p.Kostky[i, j] = this;
                    }
                }
            }
        }

        public bool IsFitting(Patro patro, int X, int Y, out bool Rotated)
        {
            // Unrotated is tried first, so a brick that fits both ways, such as a square, is never
            // reported rotated. Example on a 4x3 floor: a 3x1 brick at (2,0) fails unrotated (2+3
            // > 4) but fits rotated (2+1 ≤ 4, 0+3 ≤ 3) if those cells are empty.
            if (IsFittingRN(patro, X, Y))
            {
                Rotated = false;
                return true;
            }
            if (IsFittingR(patro, X, Y))
            {
                Rotated = true;
                return true;
            }
            Rotated = false;
            return false;
        }

        // Je Kostka IRN uvnitř patra?
        private bool IsFittingRN(Patro patro, int X, int Y)
        {
            if (X + A > patro.Kostky.GetLength(0))
                return false;
            if (Y + B > patro.Kostky.GetLength(1))
                return false;
            // Je na patře v zadaném místě něco položenýho?
            bool exists = false;
            // The break leaves only the inner loop; the !exists test in the outer condition stops
            // the outer one.
            for (int i = X; i < X + A && !exists; i++)
            {
                for (int j = Y; j < Y + B; j++)
                {
                    if (patro.Kostky[i, j] != null)
                    {
                        exists = true;
                        break;
                    }
                }
            }
            return !exists;
        }

        private bool IsFittingR(Patro patro, int X, int Y)
        {
            if (X + B > patro.Kostky.GetLength(0))
                return false;
            if (Y + A > patro.Kostky.GetLength(1))
                return false;
            // Je na patře v zadaném místě něco položenýho?
            bool exists = false;
            for (int i = X; i < X + B && !exists; i++)
            {
                for (int j = Y; j < Y + A; j++)
                {
                    if (patro.Kostky[i, j] != null)
                    {
                        exists = true;
                        break;
                    }
                }
            }
            return !exists;
        }

        public override string ToString()
        {
            return A + " " + B + " - " + rnd;
        }
    }
}
