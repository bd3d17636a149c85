/*
 * A Unity component that holds a chain of anchors, each with two handles, and samples positions
 * along the cubic Bézier curves between neighbouring anchors. GetPositionAt maps a global t from 0
 * to 1 onto one segment and offsets the local result by transform.position only, so rotation and
 * scale are ignored. GetSplineLength and GetPositionAtUnits step t in fixed increments and sum
 * chord lengths to approximate arc length. Sampling needs at least two anchors.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SplinePath : SerializedMonoBehaviour
{
    [Serializable]
    public class Anchor
    {
        [OnValueChanged("UpdatePosition")]
        public Vector3 position;
        public Vector3 handleAPosition;
        public Vector3 handleBPosition;

        private Vector3 defaultPosition;

        public Anchor()
        {
        }
        public Anchor(Vector3 pos)
        {
            position = pos;
            handleAPosition = pos;
            handleBPosition = pos;
            defaultPosition = pos;
        }

        /// <summary>
        /// A handle that still sits on the previous anchor position moves with the anchor, while a
        /// handle already dragged elsewhere stays where it is.
        /// </summary>
        void UpdatePosition()
        {
            if(handleAPosition == defaultPosition) handleAPosition = position;
            if(handleBPosition == defaultPosition) handleBPosition = position;

            defaultPosition = position;
        }
        
    }

    /// <summary>
    /// GetAnchorList returns this same list, so callers' edits change the spline directly.
    /// </summary>
    [SerializeField] List<Anchor> anchors = new List<Anchor>();
    private float splineLength;

    [SerializeField] public bool ConnectNextPath;
    [SerializeField] public SplinePath nextPath;
    [SerializeField] public NextPathAction nextPathAction;

    private float interpolateAmount;

    public enum NextPathAction
    {
        Wait,
        Continue
    }

    void Start()
    {
        splineLength = GetSplineLength();
    }

    Vector3 QuadraticLerp(Vector3 a, Vector3 b, Vector3 c, float t)
    {
        Vector3 AB = Vector3.Lerp(a, b, t);
        Vector3 BC = Vector3.Lerp(b, c, t);

        return Vector3.Lerp(AB, BC, t);
    }
    
    /// <summary>
    /// Blends two quadratic points, which gives the cubic Bézier point with a and d as ends and b
    /// and c as handles.
    /// </summary>
    public Vector3 CubicLerp(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float t)
    {
        Vector3 ABC = QuadraticLerp(a, b, c, t);
        Vector3 BCD = QuadraticLerp(b, c, d, t);

        return Vector3.Lerp(ABC, BCD, t);
    }

    public Vector3 GetPositionAt(float t)
    {
        Anchor PrevAnchor, AheadAnchor;

        // At t of 1, scaledT would equal the last index, so the last segment is evaluated at its
        // end instead.
        if(t == 1)
        {
            PrevAnchor = anchors[anchors.Count - 2];
            AheadAnchor = anchors[anchors.Count -1];

            return transform.position + CubicLerp(PrevAnchor.position,
                    PrevAnchor.handleBPosition, AheadAnchor.handleAPosition, AheadAnchor.position, t);
        }

        // With four anchors, t = 0.5 gives scaledT 1.5, so anchorId is 1 and segmentT is 0.5: the
        // middle of the segment from anchor 1 to anchor 2.
        float scaledT = t * (anchors.Count - 1);
        int anchorId = Mathf.FloorToInt(scaledT);

        float segmentT = scaledT - anchorId;
        
        if(anchorId < anchors.Count - 1)
        {
            PrevAnchor = anchors[anchorId];
            AheadAnchor = anchors[anchorId + 1];
        }
        else
        {
            PrevAnchor = anchors[anchors.Count - 2];
            AheadAnchor = anchors[anchors.Count - 1];
            segmentT = 1;
        }

        return transform.position + CubicLerp(PrevAnchor.position,
            PrevAnchor.handleBPosition, AheadAnchor.handleAPosition, AheadAnchor.position, segmentT);
    }

    public List<Anchor> GetAnchorList()
    {
        return anchors;
    }

    public void AddAnchor()
    {
        Anchor anchor = null;
        if(anchors.Count > 0)
        {
            // The new anchor starts on the previous last anchor, with both handles collapsed onto
            // it.
            anchor = new Anchor(anchors[anchors.Count-1].position);
        }
        else
        {
            anchor = new Anchor();
        }

        anchors.Add(anchor);
    }

    public float GetSplineLength(float stepSize = 0.01f)
    {
        float totalDistance = 0;
        Vector3 oldPos = GetPositionAt(0);
        for (float t = 0; t < 1; t += stepSize)
        {
            totalDistance += Vector3.Distance(oldPos, GetPositionAt(t));
            oldPos = GetPositionAt(t);
        }

        totalDistance += Vector3.Distance(oldPos, GetPositionAt(1f));

        return totalDistance;
    }

    public Vector3 GetPositionAtUnits(float unitDistance, float stepSize = 0.01f)
    {
        float totalDistance = 0;
        Vector3 oldPos = GetPositionAt(0);

        for (float t = stepSize; t < 1.0f; t += stepSize)
        {
            totalDistance += Vector3.Distance(oldPos, GetPositionAt(t));
            oldPos = GetPositionAt(t);

            // Once the running total passes the target, the step backs up along the last chord by
            // the overshoot. With a total of 5.2 and a target of 5, the point moves 0.2 back.
            if (totalDistance >= unitDistance)
            {
                Vector3 direction = (GetPositionAt(t) - GetPositionAt(t - stepSize)).normalized;

                return GetPositionAt(t) + direction * (unitDistance - totalDistance);
            }
        }

        // Used only when the distance exceeds the sampled length; past the length this gives the end.
        // splineLength is set in Start, so before Start it is zero and this division gives
        // infinity or NaN.
        return GetPositionAt(unitDistance/splineLength);
    }

    public bool ReachDestination(Vector3 _position)
    {
        // Compares against the last anchor's world position, transform.position included.
        return Vector3.Distance(_position, transform.position + anchors[anchors.Count-1].position) < 0.11f;
    }
}
