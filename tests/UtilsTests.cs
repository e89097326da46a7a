/*
 * Calls the Utils helpers directly: bounds, closest and farthest transforms, angles, 2D distance,
 * navmesh sampling, shuffling, splitting and formatting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Utils, called the way a script calls it.
public class UtilsTests
{
    static Transform At(float x, float y, Transform parent = null)
    {
        Transform point = new GameObject("Point").transform;
        // The parent is set before localPosition, so x and y are relative to it.
        point.SetParent(parent);
        point.localPosition = new Vector3(x, y, 0);
        return point;
    }

    [Fact]
    public void GeometryFindsBoundsTransformsAnglesDistancesAndNavmeshPoints()
    {
        EngineLoop.Reset();
        Transform parent = At(0, 0);
        At(0, 0, parent).gameObject.AddComponent<SpriteRenderer>();
        Transform big = At(4, 0, parent);
        big.gameObject.AddComponent<SpriteRenderer>();
        big.localScale = new Vector3(2, 2, 1);
        At(100, 0, parent);
        // The expected bounds take the unscaled sprite as −0.5..0.5 and the doubled one at x = 4
        // as 3..5 and −1..1. The renderer-less point at x = 100 is left out.
        Bounds bounds = Utils.GetBoundsByParent(parent.gameObject);
        Assert.Equal((-0.5f, -1f, 5f, 1f), (bounds.min.x, bounds.min.y, bounds.max.x, bounds.max.y));

        Transform[] points = { At(0, 3), At(1, 0), At(0, -2) };
        // Closest is (1, 0) at distance 1 and farthest is (0, 3). A lone point on the parent
        // itself yields null.
        Assert.Equal((points[1], points[0], (Transform)null), (Utils.GetClosestTransform(parent, points), Utils.GetFarthestTransform(parent, points), Utils.GetFarthestTransform(parent, new[] { At(0, 0) })));
        Vector3 x = new Vector3(1, 0, 0), z = new Vector3(0, 0, 1);
        // Only x and z count: from (0, 7, 0) to (3, −2, 4) is √(9 + 16) = 5.
        Assert.Equal((-90f, 90f, 0f, 5f), (Utils.AngleBetweenVector2(x, z), Utils.AngleBetweenVector2(z, x), Utils.AngleBetweenVector2(x, x), Utils.GetDistance2D(new Vector3(0, 7, 0), new Vector3(3, -2, 4))));
        // NormalizeAngle maps into 0..360, for example −30 to 330. ClampAngle reads 350 as −10.
        Assert.Equal((-10f, 20f, 10f, 330f), (Utils.ClampAngle(350, -20, 20), Utils.ClampAngle(90, -20, 380), Utils.NormalizeAngle(370), Utils.NormalizeAngle(-30)));

        // With no walkable area the result is the zero vector. After one is added, the result lies
        // within 1 unit of the point.
        Assert.Equal(Vector3.zero, Utils.GetNavmeshPoint(points[0]));
        NavMesh.walkable.Add(new Bounds(points[0].position, new Vector3(10, 10, 0)));
        Assert.InRange((Utils.GetNavmeshPoint(points[0]) - points[0].position).sqrMagnitude, 0f, 1f);
    }

    [Fact]
    public void ArraysAndTextAreShuffledSplitAndFormatted()
    {
        int[] deck = Enumerable.Range(0, 25).ToArray();
        Assert.Equal(deck, Utils.Shuffle(deck).OrderBy(card => card));
        // 25 items split into chunks of 10, 10 and 5, and the third chunk starts at 20.
        int[][] chunks = Utils.Split(deck);
        Assert.Equal((3, 10, 5, 20), (chunks.Length, chunks[1].Length, chunks[2].Length, chunks[2][0]));
        // 75.5 s formats as 01:15, and passing false appends the milliseconds.
        Assert.Equal(("01:15", "01:15:500", "3.5$"), (Utils.FormatTime(75.5f), Utils.FormatTime(75.5f, false), Utils.FormatMoney(3.5f)));
    }
}
