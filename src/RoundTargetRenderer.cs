/*
 * Generates a flat round target mesh from a ShootingTarget: rings split into angular segments and
 * tinted per ring through vertex colors, then optional score labels textured from a number atlas.
 * RestMesh builds everything into four parallel lists and writes them into the MeshFilter's shared
 * mesh. It runs from Start with the stored target and can be called again with another target,
 * which it then keeps. GetCircularPointAtTime places the ring vertices and GetNumberUvs picks each
 * label's atlas cell.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class RoundTargetRenderer : MonoBehaviour
{
	[SerializeField]
	[HideInInspector]
	private MeshRenderer meshRenderer;
	[SerializeField]
	[HideInInspector]
	private MeshFilter meshFilter;
	[SerializeField]
	[HideInInspector]
	private ShootingTarget shootingTarget;

	private void Start()
	{
		RestMesh(shootingTarget);
	}

	public void RestMesh(ShootingTarget setTarget)
	{
		// A null target leaves the stored target and the current mesh unchanged.
		if (setTarget == null)
		{
			return;
		}

		shootingTarget = setTarget;

		if (meshFilter == null)
		{
			meshFilter = GetComponent<MeshFilter>();
		}
		if (meshRenderer == null)
		{
			meshRenderer = GetComponent<MeshRenderer>();
		}

		// Every vertex added below is paired with exactly one color and one UV, because Unity
		// needs the colors and uv arrays to be as long as the vertex array.
		List<Vector3> verticesList = new List<Vector3>();
		List<Vector2> uvList = new List<Vector2>();
		List<int> trianglesList = new List<int>();
		List<Color> colorList = new List<Color>();

		int ringCount = shootingTarget.ringCount;
		// The outer loop steps the angle and the inner loop steps the rings from the center
		// outwards, so ring data index 0 is the innermost disc.
		int sampling = shootingTarget.sampling;
		//绘制环
		for (int i = 0; i < sampling; i++)
		{
			for (int l = 1; l <= ringCount; l++)
			{
				var thisRingData = shootingTarget.GetRingData(l - 1);

				// With roundValue below 1 the arc does not close, so the final step is skipped for
				// every ring, since its end angle would wrap back to the start.
				if (shootingTarget.roundValue < 1 && i + 1 >= shootingTarget.sampling)
				{
					break;
				}
				float lowT = (float)i / sampling;
				// highT wraps to 0 on the last step so a full circle closes. lowRadius is the
				// outer edge and highRadius the inner edge of ring l; with 5 rings, l = 2 gives
				// 0.4 and 0.2 of targetRadius.
				float highT = (float)((i + 1 >= sampling) ? 0 : i + 1) / sampling;
				float lowRadius = (float)(l) / ringCount;
				float highRadius = (float)(l - 1) / ringCount;
				// p0 and p1 lie on the outer edge at the start and end angles, and p2 and p3 on
				// the inner edge. The rotation runs counterclockwise from (0, radius), so
				// roundValue 1, sampling 4 and lowT 0.25 put p0 at (-radius, 0).
				var p0 = GetCircularPointAtTime(Vector2.zero, Vector2.up * shootingTarget.targetRadius * lowRadius, shootingTarget.roundValue, lowT);
				var p1 = GetCircularPointAtTime(Vector2.zero, Vector2.up * shootingTarget.targetRadius * lowRadius, shootingTarget.roundValue, highT);
				var p2 = GetCircularPointAtTime(Vector2.zero, Vector2.up * shootingTarget.targetRadius * highRadius, shootingTarget.roundValue, lowT);
				var p3 = GetCircularPointAtTime(Vector2.zero, Vector2.up * shootingTarget.targetRadius * highRadius, shootingTarget.roundValue, highT);
				if (l > 1)
				{
					verticesList.Add(p0);
					verticesList.Add(p1);
					verticesList.Add(p2);
					verticesList.Add(p3);
					colorList.Add(thisRingData.color);
					colorList.Add(thisRingData.color);
					colorList.Add(thisRingData.color);
					colorList.Add(thisRingData.color);
					uvList.Add(new Vector2(0, 1));
					uvList.Add(new Vector2(0.3f, 1));
					uvList.Add(new Vector2(0, 0));
					uvList.Add(new Vector2(0.3f, 0));
					// Count - 4 to Count - 1 are p0 to p3, giving triangles (p2, p1, p0) and (p3,
					// p1, p2). Both are clockwise with x right and y up, the same winding used by
					// the center slice and the labels; UV v is 1 on the outer edge and 0 on the
					// inner.
					trianglesList.Add(verticesList.Count - 2);
					trianglesList.Add(verticesList.Count - 3);
					trianglesList.Add(verticesList.Count - 4);
					trianglesList.Add(verticesList.Count - 1);
					trianglesList.Add(verticesList.Count - 3);
					trianglesList.Add(verticesList.Count - 2);
				}
				else
				{
					// The first ring's inner radius is 0, so p2 and p3 would both be the origin;
					// it is drawn as one triangle p0, p1, center instead of a quad.
					verticesList.Add(p0);
					verticesList.Add(p1);
					verticesList.Add(Vector3.zero);
					colorList.Add(thisRingData.color);
					colorList.Add(thisRingData.color);
					colorList.Add(thisRingData.color);
					uvList.Add(new Vector2(0, 1));
					uvList.Add(new Vector2(0.3f, 1));
					uvList.Add(new Vector2(0.15f, 0));
					trianglesList.Add(verticesList.Count - 1);
					trianglesList.Add(verticesList.Count - 2);
					trianglesList.Add(verticesList.Count - 3);
				}
			}
		}
		//绘制记分字体
		for (int i = 0; i < ringCount; i++)
		{
			var thisRingData = shootingTarget.GetRingData(i);
			if (thisRingData.showRing)
			{
				// Labels sit midway across the ring as squares of half-size r. With targetRadius
				// 5, ringCount 5 and fontSize 0.8, ds is 1, r is 0.4, and ring i = 2 centers its
				// labels 2.5 from the middle.
				float ds = shootingTarget.targetRadius / ringCount;
				float downRadius = i * ds;
				float highRadius = (i + 1) * ds;
				float r = (highRadius - downRadius) * 0.5f * shootingTarget.fontSize;
				if (i > 0)
				{
					// The four labels go above (j = 0), left (1), right (2) and below (3) the
					// center. Each case reassigns the corners to turn the square 90°
					// counterclockwise, 90° clockwise or 180°, so the top of every number faces
					// away from the center.
					for (int j = 0; j < 4; j++)
					{
						Vector3 leftUp = Vector3.up * r + Vector3.left * r + Vector3.up * ((highRadius - downRadius) * 0.5f + downRadius);
						Vector3 rightUp = Vector3.up * r + Vector3.right * r + Vector3.up * ((highRadius - downRadius) * 0.5f + downRadius);
						Vector3 leftDown = Vector3.down * r + Vector3.left * r + Vector3.up * ((highRadius - downRadius) * 0.5f + downRadius);
						Vector3 rightDown = Vector3.down * r + Vector3.right * r + Vector3.up * ((highRadius - downRadius) * 0.5f + downRadius);
						switch (j)
						{
							case 1: leftUp = Vector3.down * r + Vector3.left * r + Vector3.left * ((highRadius - downRadius) * 0.5f + downRadius);
								rightUp = Vector3.up * r + Vector3.left * r + Vector3.left * ((highRadius - downRadius) * 0.5f + downRadius);
								leftDown = Vector3.down * r + Vector3.right * r + Vector3.left * ((highRadius - downRadius) * 0.5f + downRadius);
								rightDown = Vector3.up * r + Vector3.right * r + Vector3.left * ((highRadius - downRadius) * 0.5f + downRadius);
								break;
							case 2: leftUp = Vector3.up * r + Vector3.right * r + Vector3.right * ((highRadius - downRadius) * 0.5f + downRadius);
								rightUp = Vector3.down * r + Vector3.right * r + Vector3.right * ((highRadius - downRadius) * 0.5f + downRadius);
								leftDown = Vector3.up * r + Vector3.left * r + Vector3.right * ((highRadius - downRadius) * 0.5f + downRadius);
								rightDown = Vector3.down * r + Vector3.left * r + Vector3.right * ((highRadius - downRadius) * 0.5f + downRadius);
								break;
							case 3: leftUp = Vector3.down * r + Vector3.right * r + Vector3.down * ((highRadius - downRadius) * 0.5f + downRadius);
								rightUp = Vector3.down * r + Vector3.left * r + Vector3.down * ((highRadius - downRadius) * 0.5f + downRadius);
								leftDown = Vector3.up * r + Vector3.right * r + Vector3.down * ((highRadius - downRadius) * 0.5f + downRadius);
								rightDown = Vector3.up * r + Vector3.left * r + Vector3.down * ((highRadius - downRadius) * 0.5f + downRadius);
								break;
						}
						// The -0.001 z offset keeps the labels off the ring plane so they don't
						// share depth with the ring faces.
						verticesList.Add(leftUp + new Vector3(0, 0, -0.001f));
						verticesList.Add(rightUp + new Vector3(0, 0, -0.001f));
						verticesList.Add(leftDown + new Vector3(0, 0, -0.001f));
						verticesList.Add(rightDown + new Vector3(0, 0, -0.001f));
						colorList.Add(thisRingData.fontColor);
						colorList.Add(thisRingData.fontColor);
						colorList.Add(thisRingData.fontColor);
						colorList.Add(thisRingData.fontColor);
						List<Vector2> uvs = GetNumberUvs(thisRingData.ring);
						uvList.AddRange(uvs);
						trianglesList.Add(verticesList.Count - 4);
						trianglesList.Add(verticesList.Count - 3);
						trianglesList.Add(verticesList.Count - 2);
						trianglesList.Add(verticesList.Count - 2);
						trianglesList.Add(verticesList.Count - 3);
						trianglesList.Add(verticesList.Count - 1);
					}
				}
				else
				{
					Vector3 leftUp = Vector3.up * r + Vector3.left * r;
					Vector3 rightUp = Vector3.up * r + Vector3.right * r;
					Vector3 leftDown = Vector3.down * r + Vector3.left * r;
					Vector3 rightDown = Vector3.down * r + Vector3.right * r;
					verticesList.Add(leftUp + new Vector3(0, 0, -0.001f));
					verticesList.Add(rightUp + new Vector3(0, 0, -0.001f));
					verticesList.Add(leftDown + new Vector3(0, 0, -0.001f));
					verticesList.Add(rightDown + new Vector3(0, 0, -0.001f));
					List<Vector2> uvs = GetNumberUvs(thisRingData.ring);
					uvList.AddRange(uvs);
					colorList.Add(thisRingData.fontColor);
					colorList.Add(thisRingData.fontColor);
					colorList.Add(thisRingData.fontColor);
					colorList.Add(thisRingData.fontColor);
					trianglesList.Add(verticesList.Count - 4);
					trianglesList.Add(verticesList.Count - 3);
					trianglesList.Add(verticesList.Count - 2);
					trianglesList.Add(verticesList.Count - 2);
					trianglesList.Add(verticesList.Count - 3);
					trianglesList.Add(verticesList.Count - 1);
				}
			}
		}
		// An existing shared mesh is edited in place, so every object using that Mesh changes with
		// it; a new mesh is made only when none is assigned.
		Mesh mesh = meshFilter.sharedMesh;
		if (mesh == null)
		{
			mesh = new Mesh();
			meshFilter.sharedMesh = mesh;
		}
		// Clearing first keeps old triangle indices from pointing past a shorter new vertex array
		// while that array is assigned.
		mesh.Clear();
		mesh.vertices = verticesList.ToArray();
		mesh.colors = colorList.ToArray();
		mesh.triangles = trianglesList.ToArray();
		mesh.uv = uvList.ToArray();
		meshRenderer.material = shootingTarget.roundMaterial;
	}

	/// <summary>
	/// Treats the texture as an 8 by 8 grid of cells, using only its right half with 4 cells per
	/// row, counted from the bottom. For score 6: yIndex = ceil(1.5) - 1 = 1 and xIndex = 6 - 4 - 1
	/// = 1, giving u 0.625 to 0.75 and v 0.125 to 0.25. Scores 1 to 32 stay inside 0 to 1.
	/// </summary>
	private List<Vector2> GetNumberUvs(int score)
	{
		List<Vector2> vecs = new List<Vector2>();
		float u = 0.125f;
		int yIndex = Mathf.CeilToInt(score / 4f) - 1;
		int xIndex = score - yIndex * 4 - 1;
		vecs.Add(new Vector2(0.5f + xIndex * u, u * (yIndex + 1)));
		vecs.Add(new Vector2(0.5f + (xIndex + 1) * u, u * (yIndex + 1)));
		vecs.Add(new Vector2(0.5f + xIndex * u, yIndex * u));
		vecs.Add(new Vector2(0.5f + (xIndex + 1) * u, yIndex * u));
		return vecs;
	}

	private Vector3 GetCircularPointAtTime(Vector2 startPoint, Vector2 endPoint, float v, float t)
	{
		// circleCenter equals endPoint. The lines below rotate it about startPoint by 360 * v * t
		// degrees counterclockwise, so v is the share of a full turn reached at t = 1.
		Vector3 circleCenter = endPoint - startPoint + startPoint;
		//求出圆心了
		float angle = 360 * v * t * Mathf.Deg2Rad;
		//求出以圆心为原点的直角坐标系中的坐标
		float x = (circleCenter.x - startPoint.x) * Mathf.Cos(angle) - (circleCenter.y - startPoint.y) * Mathf.Sin(angle) + startPoint.x;
		float y = (circleCenter.x - startPoint.x) * Mathf.Sin(angle) + (circleCenter.y - startPoint.y) * Mathf.Cos(angle) + startPoint.y;
		return new Vector3(x, y, 0);
	}
}
