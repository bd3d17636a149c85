using Sirenix.OdinInspector;
using UnityEngine;
using Xunit;

public class SplinePathTests
{
    static readonly Vector3 Origin = new Vector3(2, -1, 5);
    static readonly Vector3[] Straight = { new Vector3(0, 0, 0), new Vector3(3, 0, 0), new Vector3(3, 4, 0) };

    // Joins a path as the example does: transform moved, anchors added and placed, then Start.
    static SplinePath Build(params Vector3[] points)
    {
        var path = new SplinePath();
        path.transform.position = Origin;
        foreach (Vector3 point in points)
        {
            path.AddAnchor();
            Inspector.Edit(path.GetAnchorList()[^1], "position", point);
        }
        path.SendMessage("Start");
        return path;
    }

    /// <summary>
    /// Compares with a 1e-3 tolerance because the positions come from floating-point curve math.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected}, got {actual}");

    [Fact]
    public void GetPositionAtFollowsEachCubicSegmentInWorldSpace()
    {
        SplinePath path = Build(new Vector3(0, 0, 0), new Vector3(3, 0, 0), new Vector3(3, 4, 0), new Vector3(6, 4, 0));
        var anchors = path.GetAnchorList();
        // Set directly, so no OnValueChanged method runs. The bent handle makes segment 1 a curve
        // rather than a line.
        anchors[1].handleBPosition = new Vector3(5, 1, 0);

        Near(Origin + anchors[0].position, path.GetPositionAt(0));
        Near(Origin + anchors[3].position, path.GetPositionAt(1));
        Near(Origin + anchors[3].position, path.GetPositionAt(3));
        Vector3 a = anchors[1].position, b = anchors[1].handleBPosition, c = anchors[2].handleAPosition, d = anchors[2].position;
        // Four anchors give three segments, so t 0.5 is the middle of segment 1, from anchor 1 to
        // anchor 2. A cubic Bezier at its half is (a + 3b + 3c + d) / 8.
        Near(Origin + (a + b * 3 + c * 3 + d) * (1f / 8), path.GetPositionAt(0.5f));
    }

    [Fact]
    public void GetSplineLengthOfAStraightPath()
    {
        // Straight runs 3 units along x, then 4 along y, so its length is 3 + 4 = 7.
        Assert.Equal(7f, Build(Straight).GetSplineLength(), 3);
    }

    [Fact]
    public void AddAnchorStartsAtOriginThenOnThePreviousLastAnchor()
    {
        var path = new SplinePath();
        path.AddAnchor();
        var anchors = path.GetAnchorList();
        Assert.Equal(new Vector3(), anchors[0].position);

        anchors[0].position = new Vector3(1, 2, 3);
        path.AddAnchor();
        Assert.Equal(2, anchors.Count);
        // The new anchor is expected to copy the previous last anchor's position, with both
        // handles collapsed onto it.
        Assert.Equal(new Vector3(1, 2, 3), anchors[1].position);
        Assert.Equal(new Vector3(1, 2, 3), anchors[1].handleAPosition);
        Assert.Equal(new Vector3(1, 2, 3), anchors[1].handleBPosition);
    }

    [Fact]
    public void InspectorMoveTakesCollapsedHandlesAlongAndLeavesEditedOnes()
    {
        var path = new SplinePath();
        path.AddAnchor();
        var anchors = path.GetAnchorList();
        Inspector.Edit(anchors[0], "position", new Vector3(1, 0, 0));
        Assert.Equal(new Vector3(1, 0, 0), anchors[0].handleAPosition);
        Assert.Equal(new Vector3(1, 0, 0), anchors[0].handleBPosition);

        path.AddAnchor();
        // Moving handleB off the anchor makes it an edited handle, so the later move should carry
        // only the still-collapsed handleA.
        anchors[1].handleBPosition = new Vector3(2, 2, 0);
        Inspector.Edit(anchors[1], "position", new Vector3(5, 0, 0));
        Assert.Equal(new Vector3(5, 0, 0), anchors[1].handleAPosition);
        Assert.Equal(new Vector3(2, 2, 0), anchors[1].handleBPosition);
    }

    [Fact]
    public void GetPositionAtUnitsFromTheStartToPastTheEnd()
    {
        SplinePath path = Build(Straight);
        Near(Origin, path.GetPositionAtUnits(0));
        // Five units is 3 along the first leg plus 2 up the second, which gives (3, 2, 0).
        Near(Origin + new Vector3(3, 2, 0), path.GetPositionAtUnits(5));
        // Twenty units is past the length of 7, so the end anchor is expected.
        Near(Origin + Straight[2], path.GetPositionAtUnits(20));
    }

    [Fact]
    public void ReachDestinationAtTheEndInWorldSpaceOnly()
    {
        SplinePath path = Build(Straight);
        Assert.True(path.ReachDestination(path.GetPositionAt(1)));
        // A point half a unit past the end is expected not to count as reached.
        Assert.False(path.ReachDestination(path.GetPositionAt(1) + new Vector3(0.5f, 0, 0)));
    }
}
