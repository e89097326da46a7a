/*
 * Static helpers for bounds, nearest and farthest transforms, angles, arrays and formatting. No
 * helper keeps state between calls.
 */
using System.Linq;
using UnityEngine;

public class Utils : MonoBehaviour
{
    // Find bounds by parent
    public static Bounds GetBoundsByParent(GameObject parentObject)
    {
        // Children without a Renderer are counted and left out of the divisor. For example,
        // renderers centered at x 0 and 4 plus one empty child give a center of x 2.
        Vector3 center = Vector3.zero;
        int childCenterCount = 0;
        foreach (Transform child in parentObject.transform)
        {
            if (child.gameObject.GetComponent<Renderer>())
            {
                center += child.gameObject.GetComponent<Renderer>().bounds.center;
            }
            else
            {
                childCenterCount++;
            }
        }
        center /= (parentObject.transform.childCount - childCenterCount); //center is average center of children

        //Now you have a center, calculate the bounds by creating a zero sized 'Bounds', 
        var bounds = new Bounds(center, Vector3.zero);
        foreach (Transform child in parentObject.transform)
        {
            if (child.gameObject.GetComponent<Renderer>())
            {
                // Encapsulate grows the zero-size box around each renderer's bounds, so the result
                // covers all of them.
                bounds.Encapsulate(child.gameObject.GetComponent<Renderer>().bounds);
            }
        }
        return bounds;
    }

    public static Vector3 GetNavmeshPoint(Transform point)
    {
        // Picks a random point within 1 unit in the XY plane, then samples the NavMesh within 1
        // unit using area mask 1.
        Vector3 position = Random.insideUnitCircle * 1;
        position += point.position;
        NavMeshHit hit;
        NavMesh.SamplePosition(position, out hit, 1f, 1);
        return hit.position;
    }


    public static Transform GetClosestTransform(Transform currentTransform, Transform[] enemies)
    {
        Transform tMin = null;
        // Squared distances keep the same order as true distances without square roots. An empty
        // array returns null.
        float minDist = Mathf.Infinity;
        Vector3 currentPos = currentTransform.position;
        foreach (Transform t in enemies)
        {
            float dist = (t.position - currentPos).sqrMagnitude;
            if (dist < minDist)
            {
                minDist = dist;
                tMin = t;
            }
        }
        return tMin;
    }
    public static Transform GetFarthestTransform(Transform currentTransform, Transform[] enemies)
    {
        Transform tMax = null;
        // Starting at 0 means a transform exactly at the current position is never chosen.
        float maxDist = 0f;
        Vector3 currentPos = currentTransform.position;
        foreach (Transform t in enemies)
        {
            float dist = (t.position - currentPos).sqrMagnitude;

            if (dist > maxDist)
            {
                maxDist = dist;
                tMax = t;
            }
        }
        return tMax;
    }

    public static float AngleBetweenVector2(Vector3 a, Vector3 b)
    {
        float angle = Vector3.Angle(a, b);
        // The sign of the cross product's y makes the angle signed around the Y axis; collinear
        // vectors give a positive sign.
        float sign = Mathf.Sign(Vector3.Cross(a, b).y);
        return angle * sign;
    }

    public static T[] Shuffle<T>(T[] deck)
    {
        System.Random rnd = new System.Random();
        // Orders the items by a fresh random key for each element and returns a new array.
        return deck.OrderBy(x => rnd.Next()).ToArray();
    }

    public static float GetDistance2D(Vector3 a, Vector3 b)
    {
        return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z));
    }

    public static T[][] Split<T>(T[] array, int size = 10)
    {
        // Groups elements by index / size: 25 items with size 10 give chunks of 10, 10 and 5.
        return array.Select((s, i) => new { Value = s, Index = i })
                .GroupBy(x => x.Index / size)
                .Select(grp => grp.Select(x => x.Value).ToArray())
                .ToArray();
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        // Each value is shifted into -180..180 so that limits spanning zero work; for example, 350
        // becomes -10.
        angle = Utils.NormalizeAngle(angle);
        if (angle > 180.0f)
        {
            angle -= 360.0f;
        }
        else if (angle < -180.0f)
        {
            angle += 360.0f;
        }

        min = Utils.NormalizeAngle(min);
        if (min > 180.0f)
        {
            min -= 360.0f;
        }
        else if (min < -180.0f)
        {
            min += 360.0f;
        }

        max = Utils.NormalizeAngle(max);
        if (max > 180.0f)
        {
            max -= 360.0f;
        }
        else if (max < -180.0f)
        {
            max += 360.0f;
        }

        return Mathf.Clamp(angle, min, max);
    }

    public static float NormalizeAngle(float angle)
    {
        // Uses > 360, so 360 itself stays 360.
        while (angle > 360.0f)
        {
            angle -= 360.0f;
        }
        while (angle < 0.0f)
        {
            angle += 360.0f;
        }
        return angle;
    }

    public static string FormatTime(float time, bool isShort = true)
    {
        // For example, 125.5 seconds gives 02:05, or 02:05:500 in long form.
        float minutes = Mathf.Floor(time / 60);
        float seconds = Mathf.Floor(time - minutes * 60);
        if (isShort)
        {
            return string.Format("{0:00}:{1:00}", minutes, seconds);
        }

        float milliseconds = time - Mathf.Floor(time);
        milliseconds = Mathf.Floor(milliseconds * 1000);
        return string.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, milliseconds);
    }

    public static string FormatMoney(float money)
    {
        // Rounds to two decimals and appends "$": 3.14159 gives 3.14$.
        return System.Math.Round(money, 2) + "$";
    }
}
