using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Anchors sit at indices that are multiples of 3, with two handles between each pair. Index i uses
/// mode (i + 1) / 3, so points 2, 3 and 4 share mode 1.
/// </summary>
public class Spline
{
    public List<Vector3> controlPoints;
    public List<ControlPointMode> controlPointModes;

    public Spline(List<Vector3> controlPoints, List<ControlPointMode> controlPointModes)
    {
        this.controlPoints = controlPoints;
        this.controlPointModes = controlPointModes;
        // Guarantees at least one point and one mode, so a new spline has zero curves rather than
        // empty lists.
        if (controlPoints == null || controlPoints.Count == 0)
        {
            this.controlPoints = new List<Vector3>();
            this.controlPoints.Add(new Vector2(0, 0));
        }
        if (controlPointModes == null || controlPointModes.Count == 0)
        {
            this.controlPointModes = new List<ControlPointMode>();
            this.controlPointModes.Add(ControlPointMode.Free);
        }
    }

    // returns the amount of curves based on the amount of control points
    public int GetCurveCount()
    {
        // 7 points give 2 curves and a single point gives 0.
        return (controlPoints.Count - 1) / 3;
    }

    // Gets the curve in terms of its index
    public int GetCurveIndex(int controlPointIndex)
    {
        int curveIndex = controlPointIndex / 3;
        // The last anchor only ends a curve. With 7 points, index 6 maps to curve 1, not 2.
        if (controlPointIndex == controlPoints.Count - 1)
        {
            return curveIndex - 1;
        }
        return curveIndex;
    }

    // Gets the sprecific control point relative to its index
    public Vector3 GetControlPoint(int controlPointIndex)
    {
        return controlPoints[controlPointIndex];
    }

    // Gets the control point mode relative to its index
    public ControlPointMode GetControlPointMode(int controlPointIndex)
    {
        return controlPointModes[(controlPointIndex + 1) / 3];
    }

    public Vector3 GetLeftControlPoint(int controlPointIndex)
    {
        // Offset from this point to the previous one, with z dropped. The first point gives zero.
        if (controlPointIndex - 1 >= 0)
        {
            Vector2 normalPosition = (controlPoints[controlPointIndex - 1] - controlPoints[controlPointIndex]).normalized;
            float distance = Vector3.Distance(controlPoints[controlPointIndex], controlPoints[controlPointIndex - 1]);
            return normalPosition * distance;
        }
        return Vector2.zero;
    }

    // Gets the offset from the control point to the next one
    public Vector3 GetRightControlPoint(int controlPointIndex)
    {
        if (controlPointIndex + 1 <= controlPoints.Count - 1)
        {
            Vector2 normalPosition = (controlPoints[controlPointIndex + 1] - controlPoints[controlPointIndex]).normalized;
            float distance = Vector2.Distance(controlPoints[controlPointIndex], controlPoints[controlPointIndex + 1]);
            return normalPosition * distance;
        }

        return Vector2.zero;
    }

    // Sets the control point to a certain index and enforces the linking rules
    public void SetControlPoint(int controlPointIndex, Vector3 point)
    {
        // Moving an anchor drags both of its handles by the same delta, so its tangents keep their
        // shape.
        if (controlPointIndex % 3 == 0)
        {
            Vector3 delta = point - controlPoints[controlPointIndex];
            if (controlPointIndex > 0)
            {
                controlPoints[controlPointIndex - 1] += delta;
            }

            if (controlPointIndex + 1 < controlPoints.Count)
            {
                controlPoints[controlPointIndex + 1] += delta;
            }
        }

        controlPoints[controlPointIndex] = point;

        EnforceMode(controlPointIndex);
    }

    // Sets the control point mode and enforces those rules
    public void SetControlPointMode(int controlPointIndex, ControlPointMode controlPointMode)
    {
        controlPointModes[(controlPointIndex + 1) / 3] = controlPointMode;
        EnforceMode(controlPointIndex);
    }

    // Gets the middle control point of the control point on default unity editor this is the control points the curve goes through
    public int GetMiddleControlPointIndex(int controlPointIndex)
    {
        int modeIndex = (controlPointIndex + 1) / 3;
        int middleControlPoint = modeIndex * 3;
        return middleControlPoint;
    }

    // Gets the fixed control point in regards to the default unity editor this is the front two control points on the curve that arent going through them
    public int GetFixedControlPointIndex(int controlPointIndex)
    {
        int middleControlPoint = GetMiddleControlPointIndex(controlPointIndex);
        int fixedIndex;
        // The anchor itself counts as the left side. For index 2 or 3 the fixed handle is 2 and
        // the enforced handle is 4.
        if (controlPointIndex <= middleControlPoint)
        {
            fixedIndex = middleControlPoint - 1;
        }
        else
        {
            fixedIndex = middleControlPoint + 1;
        }

        return fixedIndex;
    }

    // Gets the enforced control point, this is the index of the control point that must update to the opposite of the moved control point
    public int GetEnforcedControlPointIndex(int controlPointIndex)
    {
        int middleControlPoint = GetMiddleControlPointIndex(controlPointIndex);
        int enforcedIndex;
        if (controlPointIndex <= middleControlPoint)
        {
            enforcedIndex = middleControlPoint + 1;
        }
        else
        {
            enforcedIndex = middleControlPoint - 1;
        }

        return enforcedIndex;

    }

    // Enforeces the modes. This means that a control point mode that is not free will have its counterpart on the other
    // of the degree 0f from the main control point.
    public void EnforceMode(int controlPointIndex)
    {
        int modeIndex = (controlPointIndex + 1) / 3;
        int middleControlPoint = modeIndex * 3;
        ControlPointMode controlPointMode = controlPointModes[modeIndex];

        // The first and last modes belong to end anchors with only one handle, so there is nothing
        // to balance.
        if (controlPointMode == ControlPointMode.Free || modeIndex == 0 || modeIndex == controlPointModes.Count - 1)
        {
            return;
        }

        int fixedIndex = GetFixedControlPointIndex(controlPointIndex);
        int enforcedIndex = GetEnforcedControlPointIndex(controlPointIndex);

        Vector3 middlePoint = controlPoints[middleControlPoint];
        Vector3 enforcedTangent = middlePoint - controlPoints[fixedIndex];

        // Aligned keeps the enforced handle's own length. Any other non-free mode mirrors the full
        // tangent.
        if (controlPointMode == ControlPointMode.Aligned)
        {
            enforcedTangent = enforcedTangent.normalized * Vector3.Distance(middlePoint, controlPoints[enforcedIndex]);
        }

        controlPoints[enforcedIndex] = middlePoint + enforcedTangent;
    }

    // Basically moving the curve to adjust and fix the linkings
    public void UpdateFollowingCurves(int curveIndex, Vector2 controlPointOffset)
    {
        int startIndex = curveIndex * 3;
        for (int i = 0; i < controlPoints.Count; i++)
        {
            // Shifts everything from the curve's second handle onward. For curve 1 that is index 5
            // and up. z is left unchanged.
            if (i > startIndex + 1)
            {
                Vector3 temp = controlPoints[i];
                temp.x += controlPointOffset.x;
                temp.y += controlPointOffset.y;
                controlPoints[i] = temp;
            }
        }
    }

    public void InsertCurve(int curveIndex, Vector3[] newControlPoints)
    {
        int startIndex = curveIndex * 3;

        for (int i = 0; i < newControlPoints.Length; i++)
        {
            // The new points go directly after the curve's start anchor and push its old handles
            // along.
            controlPoints.Insert(startIndex + i + 1, newControlPoints[i]);
        }

        // Width of the new curve. Later points move right by this amount so the following curves
        // do not overlap it.
        float offsetX = newControlPoints[newControlPoints.Length - 1].x - controlPoints[startIndex].x;

        for (int i = 0; i < controlPoints.Count; i++)
        {
            if (i > startIndex + 3)
            {
                Vector3 temp = controlPoints[i];
                temp.x += offsetX;
                controlPoints[i] = temp;
            }
        }

        // Updates the conrol point modes before inserting
        if (curveIndex <= (GetCurveCount() - 1))
        {
            controlPointModes[curveIndex] = ControlPointMode.Free;
        }

        controlPointModes.Insert(curveIndex, ControlPointMode.Free);
    }

    public void DeleteCurve(int curveIndex)
    {
        int startIndex = curveIndex * 3;

        // Taken before removal, while the curve's end anchor still exists.
        float offset = controlPoints[startIndex + 3].x - controlPoints[startIndex].x;

        /// Remove 3 Times
        for (int i = 0; i < 3; i++)
        {
            // Removes the curve's two handles and its end anchor. The next curve's first handle
            // then follows the start anchor.
            controlPoints.RemoveAt(startIndex + 1);
        }

        // Remove the enitre list if 1 left
        if (controlPoints.Count == 1)
        {
            controlPoints.Clear();
        }


        // For each control point object after the current curve move to the left
        for (int i = 0; i < controlPoints.Count; i++)
        {
            if (i > startIndex)
            {
                Vector3 temp = controlPoints[i];
                temp.x -= offset;
                controlPoints[i] = temp;
            }
        }

        // Remove the mode at the index, then update the mode
        controlPointModes.RemoveAt(curveIndex);
        controlPointModes[curveIndex] = ControlPointMode.Free;

        // If only 1 mode remove it leaving no curves with no control points.
        if (controlPointModes.Count == 1)
        {
            controlPointModes.Clear();
        }
    }

    public Vector3[] StandarCurve(int curveIndex)
    {
        int startIndex = curveIndex * 3;
        List<Vector3> startingPoints = new List<Vector3>();

        for (int index = 0; index < 3; index++)
        {
            // All three points are placed 1, 2 and 3 units right of the start anchor, or of the
            // origin when there are no points.
            Vector3 temp = controlPoints.Count > 0 ? GetControlPoint(startIndex) : Vector3.zero;
            Vector3 control = temp + new Vector3(index + 1, 0, 0);
            startingPoints.Add(control);
        }

        return startingPoints.ToArray();
    }

    // Gets the curve control point at a sertain index, this is all 4 points used to draw a bezier curve
    public Vector3[] GetCurveControlPoints(int curveIndex)
    {
        // curveIndex must be below GetCurveCount, or index + 3 runs past the list.
        Vector3[] controlPoints = new Vector3[4];
        int controlPointIndex = curveIndex * 3;
        controlPoints[0] = this.controlPoints[controlPointIndex];
        controlPoints[1] = this.controlPoints[controlPointIndex + 1];
        controlPoints[2] = this.controlPoints[controlPointIndex + 2];
        controlPoints[3] = this.controlPoints[controlPointIndex + 3];
        return controlPoints;
    }

    // Gets a point for a curve at a certain t in the interval
    public Vector3 GetCurvePoint(int curveIndex, float t)
    {
        Vector3[] controlPoints = GetCurveControlPoints(curveIndex);
        Vector3 p0 = controlPoints[0];
        Vector3 p1 = controlPoints[1];
        Vector3 p2 = controlPoints[2];
        Vector3 p3 = controlPoints[3];
        Vector3 point = Bezier.GetPoint(p0, p1, p2, p3, t);
        // Flattens the point onto z = 0.
        return new Vector3(point.x, point.y, 0);
    }

    public Vector3 GetPoint(float t)
    {
        return Vector3.zero;
    }
}
