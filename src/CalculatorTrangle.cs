/*
 * Ground-plane hit tests for ranges and areas. Sector tests ask whether a target of radius
 * _cRadius reaches a fan or circle around a shooter. Triangle tests compare shoelace areas.
 * Polygon tests sum the angles a point sees between consecutive corners and count 360 degrees as
 * inside.
 */
using UnityEngine;

public class CalculatorTrangle {
	/// <summary>
	/// The fan spans yaw ± (_angle + cAngle) at reach _radius + _cRadius, cut into triangles under
	/// 14 degrees wide that all share _point. Example: _angle 30 with cAngle 0 gives piecesPerSide
	/// 3, pieceAngle 10, and seven arc points from yaw-30 to yaw+30.
	/// </summary>
	public static bool GetPoint(Quaternion _rotation ,Vector3 _point, Vector3 _detecPoint,float _radius , float _angle,float _cRadius){
		Vector3 v = _detecPoint - _point;
		float distance = v.magnitude;
		
		if (distance > _radius + _cRadius) {
			return false;//dis
		}
		
		//calc all point
		float cAngle = Mathf.Atan(_cRadius / distance) * Mathf.Rad2Deg * 2;
		int piecesPerSide = (int)((_angle + cAngle)/14) + 1;
		Vector3[] arcPoints = new Vector3[piecesPerSide * 2 + 1];
		float pieceAngle = (_angle + cAngle) / piecesPerSide;
		
		for (int i = 0; i < arcPoints.Length; i++) {
			arcPoints[i] = _point + Quaternion.Euler
					(_rotation.eulerAngles.x,
					 _rotation.eulerAngles.y - _angle - cAngle + i*pieceAngle,
					 _rotation.eulerAngles.z) * Vector3.forward * (_radius + _cRadius);
		}
		
		for (int i = 0; i < arcPoints.Length - 1;i++) {
			if (InTriangle(_detecPoint,_point,arcPoints[i],arcPoints[i+1])) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// 根据绝对距离来设置开火范围
	/// </summary>
	public static bool GetPoint(Vector3 _point, Vector3 _detecPoint, float _radius , float _cRadius)
	{
		// Only horizontal distance counts here: a target at (3,10,4) from _point is treated as
		// distance 5.
		Vector3 v = _point - _detecPoint;
		v.y = 0;
		if (v.magnitude <= _radius + _cRadius)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Distance is measured in 3D and checked against _radius alone. The x,z angle to forward,
	/// which lies between 0 and 180, must stay below _angle + offset, so _angle acts as a
	/// half-width.
	/// </summary>
	public static bool GetPoint(Vector3 forward,Vector3 _point, Vector3 _detecPoint, float _radius , float _angle,float _cRadius)
	{
		Vector3 v = _detecPoint - _point;
		float distance = v.magnitude;
		float offset = Mathf.Atan(_cRadius/distance)*Mathf.Rad2Deg*2;
		if (distance <= _radius) 
		{
			if(Vector2.Angle(new Vector2(v.x, v.z), new Vector2(forward.x, forward.z)) < _angle + offset)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Shoelace formula on x,z pairs, halved and made positive so vertex order does not matter;
	/// (0,0),(2,0),(0,2) gives 2.
	/// </summary>
	public static float TriangleArea(float point0_0, float point0_1, float point1_0, float point1_1, float point2_0, float point2_1)
	{
		return Mathf.Abs((point0_0 * point1_1 + point1_0 * point2_1  + point2_0 * point0_1 - point1_0 * point0_1 - point2_0 * point1_1 - point0_0 * point2_1) / 2f);
	}
	
	/// <summary>
	/// 是否在三角形中
	/// </summary>
	/// <param name="point"> 检测点</param>
	/// <param name="v0">三角形第1个点</param>
	/// <param name="v1">三角形第2个点</param>
	/// <param name="v2">三角形第3个点</param>
	/// <returns></returns>
	public static bool InTriangle(Vector3 point,Vector3 v0,Vector3 v1,Vector3 v2)
	{
		float x = point.x;
		float z = point.z;
		float x0 = v0.x;
		float z0 = v0.z;
		float x1 = v1.x;
		float z1 = v1.z;
		float x2 = v2.x;
		float z2 = v2.z;
		
		float s = TriangleArea(x0, z0, x1, z1, x2, z2);
		float s1 = TriangleArea(x0, z0, x1, z1, x, z) + TriangleArea(x0, z0, x, z, x2, z2) + TriangleArea(x, z, x1, z1, x2, z2);
		// For a point inside or on an edge, the three sub-areas add up to the whole; outside, they
		// add up to more. Triangle (0,0),(2,0),(0,2) with point (1,1) gives 1 + 1 + 0 = 2, so
		// edges count as inside. The 0.01 tolerance is absolute.
		if (Mathf.Abs(s - s1) <= 0.01f)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 根据矩形来确定检测范围
	/// </summary>
	/// <param name="leftUp">左前方</param>
	/// <param name="leftDown">左后方</param>
	/// <param name="rightDown">右后方</param>
	/// <param name="rightUp">右前方</param>
	/// <param name="offsetDir">偏移方向</param>
	/// <param name="radius">偏移量</param>
	/// <param name="detecPoint">检测点</param>
	/// <returns></returns>
	public static bool InPolygon(Vector3 leftUp,Vector3 leftDown,Vector3 rightDown,Vector3 rightUp,Vector3 offsetDir,float radius,Vector3 detecPoint)
	{
		// Left corners move radius against offsetDir and right corners move radius along it,
		// widening the rectangle.
		offsetDir.Normalize();
		leftUp-=offsetDir*radius;
		leftDown-=offsetDir*radius;
		rightUp+=offsetDir*radius;
		rightDown+=offsetDir*radius;
		leftUp.y=0;
		leftDown.y=0;
		rightDown.y=0;
		rightUp.y=0;
		detecPoint.y=0;
		float totalAngle=0;
		totalAngle+=Vector3.Angle((detecPoint-leftUp),(detecPoint-leftDown));
		totalAngle+=Vector3.Angle((detecPoint-leftDown),(detecPoint-rightDown));
		totalAngle+=Vector3.Angle((detecPoint-rightDown),(detecPoint-rightUp));
		totalAngle+=Vector3.Angle((detecPoint-rightUp),(detecPoint-leftUp));
		// Seven significant digits absorb float error: 359.99996 prints as 360 and passes, while
		// 359.9999 fails. Inside a convex outline the angles add to 360; outside they add to less.
		if(totalAngle.ToString("G7")=="360")
		{
			return true;
		}
		return false;
	}
	public static bool InPolygon(Vector3 leftUp,Vector3 leftDown,Vector3 rightDown,Vector3 rightUp,float radius,Vector3 detecPoint)
	{
		leftUp.y=0;
		leftDown.y=0;
		rightDown.y=0;
		rightUp.y=0;
		detecPoint.y=0;
		Vector3 middlePoint=Vector3.zero;
		middlePoint.x=(leftUp.x+leftDown.x+rightDown.x+rightUp.x)*0.25f;
		middlePoint.z=(leftUp.z+leftDown.z+rightDown.z+rightUp.z)*0.25f;
		// Corners move radius outward from their average: square corners (±1,0,±1) with radius 1
		// put (1,0,1) at about (1.71,0,1.71).
		leftUp+=(leftUp-middlePoint).normalized*radius;
		leftDown+=(leftDown-middlePoint).normalized*radius;
		rightUp+=(rightUp-middlePoint).normalized*radius;
		rightDown+=(rightDown-middlePoint).normalized*radius;
		float totalAngle=0;
		totalAngle+=Vector3.Angle((detecPoint-leftUp),(detecPoint-leftDown));
		totalAngle+=Vector3.Angle((detecPoint-leftDown),(detecPoint-rightDown));
		totalAngle+=Vector3.Angle((detecPoint-rightDown),(detecPoint-rightUp));
		totalAngle+=Vector3.Angle((detecPoint-rightUp),(detecPoint-leftUp));
		if(totalAngle.ToString("G7")=="360")
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// No flattening happens here, so y values change the angles.
	/// </summary>
	public static bool InPolygon(Vector3 point1,Vector3 point2,Vector3 point3,Vector3 point4,Vector3 detecPoint)
	{
		float totalAngle=0;
		totalAngle+=Vector3.Angle((detecPoint-point1),(detecPoint-point2));
		totalAngle+=Vector3.Angle((detecPoint-point2),(detecPoint-point3));
		totalAngle+=Vector3.Angle((detecPoint-point3),(detecPoint-point4));
		totalAngle+=Vector3.Angle((detecPoint-point4),(detecPoint-point1));
		if(totalAngle.ToString("G7")=="360")
		{
			return true;
		}
		return false;
	}
	public static bool InPolygon(Vector3[] points,Vector3 detecPoint)
	{
		float totalAngle=0;
		detecPoint.y=0;
		// The array is cloned so that flattening spares the caller's array. The last corner pairs
		// with the first, and an empty array sums to 0 and fails.
		points=(Vector3[])points.Clone();
		for(int i=0;i<points.Length;i++)
		{
			points[i].y=0;
		}
		for(int i=0;i<points.Length;i++)
		{
			if(i==points.Length-1)
			{
				totalAngle+=Vector3.Angle((detecPoint-points[i]),(detecPoint-points[0]));
			}
			else
			{
				totalAngle+=Vector3.Angle((detecPoint-points[i]),(detecPoint-points[i+1]));
			}
		}
		Debug.Log("Angle:"+totalAngle);
		if(totalAngle.ToString("G7")=="360")
		{
			return true;
		}
		return false;
	}
	
	public static bool InPolygon(Transform[] points,Vector3 detecPoint)
	{
		float totalAngle=0;
		detecPoint.y=0;
		Vector3[] positions=new Vector3[points.Length];
		for(int i=0;i<points.Length;i++)
		{
			positions[i]=new Vector3(points[i].position.x,0,points[i].position.z);
		}
		for(int i=0;i<points.Length;i++)
		{
			if(i==points.Length-1)
			{
				totalAngle+=Vector3.Angle((detecPoint-positions[i]),(detecPoint-positions[0]));
			}
			else
			{
				totalAngle+=Vector3.Angle((detecPoint-positions[i]),(detecPoint-positions[i+1]));
			}
		}
		if(totalAngle.ToString("G7")=="360")
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Runs the same flattened angle sum as the Vector3[] overload above.
	/// </summary>
	public static bool InPolygon(Vector3[] points,float radius,Vector3 detecPoint)
	{
		float totalAngle=0;
		detecPoint.y=0;
		points=(Vector3[])points.Clone();
		for(int i=0;i<points.Length;i++)
		{
			points[i].y=0;
		}
		for(int i=0;i<points.Length;i++)
		{
			if(i==points.Length-1)
			{
				totalAngle+=Vector3.Angle((detecPoint-points[i]),(detecPoint-points[0]));
			}
			else
			{
				totalAngle+=Vector3.Angle((detecPoint-points[i]),(detecPoint-points[i+1]));
			}
		}
		Debug.Log("Angle:"+totalAngle);
		if(totalAngle.ToString("G7")=="360")
		{
			return true;
		}
		return false;
	}
}
