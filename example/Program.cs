// The host's part, as Unity and its inspector do it: builds a path, calls Start, prints what the path answers.
using Sirenix.OdinInspector;
using System;
using UnityEngine;

var path = new SplinePath();
path.transform.position = new Vector3(2, -1, 5);
Vector3[] points = { new Vector3(0, 0, 0), new Vector3(3, 0, 0), new Vector3(3, 4, 0), new Vector3(6, 4, 0) };
foreach (Vector3 point in points)
{
    path.AddAnchor();
    Inspector.Edit(path.GetAnchorList()[^1], "position", point);
}
Inspector.Edit(path.GetAnchorList()[1], "handleBPosition", new Vector3(5, 1, 0));
path.SendMessage("Start");

float length = path.GetSplineLength();
Console.WriteLine($"length: {length:F3}");
foreach (float t in new[] { 0f, 0.5f, 1f })
    Console.WriteLine($"GetPositionAt({t}): {path.GetPositionAt(t)}");
Console.WriteLine($"GetPositionAtUnits({length / 2:F3}): {path.GetPositionAtUnits(length / 2)}");
Console.WriteLine($"ReachDestination(GetPositionAt(1)): {path.ReachDestination(path.GetPositionAt(1))}");
