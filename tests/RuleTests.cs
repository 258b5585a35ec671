/*
 * Checks three floor rules directly on small Patro grids: whether a Kostka fits at a cell as given
 * or rotated, whether its colour repeats on a touching block or the floor below, and how a floor
 * is written out. Each test builds its own floors, so no state is shared.
 */
using Xunit;

namespace Stavitel.Tests
{
    public class RuleTests
    {
        [Fact]
        public void IsFittingTriesTheBlockAsGivenFirstAndRotatedOnlyWhenThatAloneFits()
        {
            Patro floor = new Patro(3, 2);
            bool rotated;
            // In a 3x2 floor a 2x2 block fits as given, so rotated stays false; 1x3 fits only as
            // 3x1, and 1x4 fits neither way.
            Assert.True(new Kostka('r', 2, 2).IsFitting(floor, 0, 0, out rotated));
            Assert.False(rotated);
            Assert.True(new Kostka('r', 1, 3).IsFitting(floor, 0, 0, out rotated));
            Assert.True(rotated);
            Assert.False(new Kostka('r', 1, 4).IsFitting(floor, 0, 0, out rotated));
            new Kostka('b', 1, 1).Place(floor, 1, 1, false);
            // The 1x1 block now at (1,1) lies inside both areas tried here, so both fail.
            Assert.False(new Kostka('r', 2, 2).IsFitting(floor, 0, 0, out rotated));
            Assert.False(new Kostka('r', 3, 1).IsFitting(floor, 0, 1, out rotated));
        }

        [Fact]
        public void EdgeColorMatchFindsARepeatBesideAnotherBlockOrOnTheFloorBelow()
        {
            Patro floor = new Patro(2, 2);
            new Kostka('r', 1, 1).Place(floor, 0, 0, false);
            Assert.True(floor.EdgeColorMatch(new Kostka('r', 1, 1), 1, 0, false, null));
            Assert.True(floor.EdgeColorMatch(new Kostka('r', 1, 1), 0, 1, false, null));
            Assert.False(floor.EdgeColorMatch(new Kostka('b', 1, 1), 1, 0, false, null));

            Patro whole = new Patro(2, 2);
            // An empty floor with no floor below gives no match.
            Assert.False(whole.EdgeColorMatch(new Kostka('r', 2, 1), 0, 0, false, null));

            Patro under = new Patro(2, 2);
            new Kostka('b', 2, 2).Place(under, 0, 0, false);
            Assert.True(floor.EdgeColorMatch(new Kostka('b', 1, 1), 1, 0, false, under));
            Assert.False(floor.EdgeColorMatch(new Kostka('g', 1, 1), 1, 0, false, under));

            Patro column = new Patro(1, 2);
            new Kostka('r', 1, 2).Place(column, 0, 0, false);
            // Only the floor below holds an R here, and that alone makes a match.
            Assert.True(new Patro(1, 2).EdgeColorMatch(new Kostka('r', 1, 1), 0, 0, false, column));
        }

        [Fact]
        public void WriteListsEachBlockOnceAtItsTopLeftCellOneBased()
        {
            Patro floor = new Patro(3, 2);
            Kostka rotated = new Kostka('r', 1, 2) { rotated = true };
            rotated.Place(floor, 0, 0, true);
            new Kostka('b', 1, 2).Place(floor, 2, 0, false);
            new Kostka('g', 2, 1).Place(floor, 0, 1, false);
            // The rotated 1x2 is written as 2x1; lines are one-based and ordered by the first
            // number, then the second.
            Assert.Equal(new[] { "1 1 R 2x1", "1 2 G 2x1", "3 1 B 1x2" }, floor.Write());
        }
    }
}
