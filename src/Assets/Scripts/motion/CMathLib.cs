/*
 * Static math helpers for the motion code: 4-D vector and 4x4 matrix arithmetic, axis rotations,
 * cubic Bezier evaluation in the x-z plane, and quaternions that keep the scalar part in x.
 * Results come back through ref parameters. GetMultiVectorMatrix treats the vector as a row vector
 * multiplied on the left of the matrix, which is why ParallelMoveMatrix puts the translation in
 * row 3. The private static Matrix, refMatrix and Vector fields are scratch space shared by
 * ParallelMoveMatrix, the rotation builders, GetRotVectorY and the Bezier methods, so each call
 * overwrites what the previous call left there.
 */
using System;
using UnityEngine;

class CMathLib
{
	public CMathLib(){}
	/// <summary>
	/// Scratch matrix: ParallelMoveMatrix resets it to identity and the rotation builders write all
	/// sixteen entries, so no value carries over between calls.
	/// </summary>
	private static Matrix4x4 Matrix    = Matrix4x4.identity;
	/// <summary>
	/// Never written here; GetRotVectorY passes it as m1 so that its result is the bare Y rotation.
	/// </summary>
	private static Matrix4x4 Identity  = Matrix4x4.identity;
	private static Matrix4x4 refMatrix = Matrix4x4.identity;
	/// <summary>
	/// Scratch vector: it holds the translation row in ParallelMoveMatrix and the four curve
	/// weights in the Bezier methods.
	/// </summary>
	private static Vector4   Vector    = Vector4.zero;
	public static Quaternion zero = new Quaternion(0, 0, 0, 0);
	//行列の掛け算
	//--------------------
	public static void SetVector(ref Vector4 v, float x, float y, float z, float w)
	{
		v.Set(x, y, z, w);
	}
	public static void SetVector(ref Vector4 v, double x, double y, double z, double w)
	{
		// Each double is narrowed to float, so any precision beyond float is lost.
		v.Set((float)x, (float)y, (float)z, (float)w);
	}

	public static void SetQuaternion(ref Quaternion v, float x, float y, float z, float w)
	{
		v.Set(x, y, z, w);
	}
	public static void SetQuaternion(ref Quaternion v, double x, double y, double z, double w)
	{
		v.Set((float)x, (float)y, (float)z, (float)w);
	}

	public static void GetMultiMatrixMatrix(ref Matrix4x4 m0, Matrix4x4 m1, Matrix4x4 m2)
	{
		// Unity's standard product. Under the row-vector convention of GetMultiVectorMatrix,
		// v*(m1*m2) applies m1 first and m2 second.
		m0 = (m1 * m2);
	}

	//ベクトルに行列をかける
	//--------------------
	public static void GetMultiVectorMatrix(ref Vector4 v0, Matrix4x4 m0, Vector4 v1)
	{
		// Each output component is the dot product of v1 with one column of m0 (m00, m10, m20, m30
		// for x). This is v1 times m0 as a row vector, the transpose of Unity's m0 * v1.
		v0.x = m0.m00 * v1.x + m0.m10 * v1.y + m0.m20 * v1.z + m0.m30 * v1.w;
		v0.y = m0.m01 * v1.x + m0.m11 * v1.y + m0.m21 * v1.z + m0.m31 * v1.w;
		v0.z = m0.m02 * v1.x + m0.m12 * v1.y + m0.m22 * v1.z + m0.m32 * v1.w;
		v0.w = m0.m03 * v1.x + m0.m13 * v1.y + m0.m23 * v1.z + m0.m33 * v1.w;
	}

	//ベクトルの足し算
	//--------------------
	public static void AddVector(ref Vector4 vec, Vector4 vec0, Vector4 vec1)
	{
		vec = vec0 + vec1;
	}

	//ベクトルの引き算
	//--------------------
	public static void SubVector(ref Vector4 vec, Vector4 vec0, Vector4 vec1)
	{
		vec = vec0 - vec1;
	}

	//ベクトルの長さを求める
	//--------------------
	public static float GetVecLength(Vector4 vec)
	{
		float ret;
		// Only x, y and z are used; w is ignored, so a point with w = 1 gives its distance from
		// the origin.
		ret = Mathf.Sqrt((vec.x * vec.x) + (vec.y * vec.y) + (vec.z * vec.z));

		return(ret);
	}

	//ベクトルのスカラ関数
	//--------------------
	public static void ScaleVector(ref Vector4 vec, Vector4 vec0, float sc)
	{
		vec = (vec0 * sc);
	}

	//行列のコピー
	//--------------------
	public static void CopyMatrix(ref Matrix4x4 m0, Matrix4x4 m1)
	{
		m0 = m1;
	}

	//ベクトルのコピー
	//--------------------
	public static void CopyVector(ref Vector4 v0, Vector4 v1)
	{
		v0 = v1;
	}

	//単位行列を作る
	//--------------------
	public static void GetUnitMatrix(ref Matrix4x4 m0)
	{
		m0 = Matrix4x4.identity;
	}

	//平行移動行列
	//--------------------
	public static void ParallelMoveMatrix(ref Matrix4x4 m0, Matrix4x4 m1, Vector4 v0)
	{
		Matrix = Matrix4x4.identity;
		Vector.Set(v0.x, v0.y, v0.z, 1.0f);
		// Row 3 carries (x, y, z, 1), which is the translation for row vectors. The result m0 =
		// T*m1 therefore translates first and applies m1 after.
		Matrix.SetRow(3, Vector);
		GetMultiMatrixMatrix(ref m0, Matrix, m1);
	}

	//ベクトルを正規化
	//--------------------
	public static void NormalizeVector(Vector4 v0, ref Vector4 v1)
	{
		float d;
		// All four components enter the length, unlike GetVecLength. When the length is zero, v1
		// is left unchanged.
		d = (float)System.Math.Sqrt((v0.x * v0.x) + (v0.y * v0.y) + (v0.z * v0.z) + (v0.w * v0.w));
		if (d != 0) {
			v1.x = v0.x / d; v1.y = v0.y / d; v1.z = v0.z / d; v1.w = v0.w / d;
		}
	}

	//内積
	//--------------------
	public static float InnerProductW(Vector4 v0, Vector4 v1)
	{
		float t;

		t = 0;
		t += v0.x * v1.x;
		t += v0.y * v1.y;
		t += v0.z * v1.z;
		t += v0.w * v1.w;

		return(t);
	}

	//x軸回転行列の生成
	//--------------------
	public static void GetRotMatrixX(ref Matrix4x4 m0, Matrix4x4 m1, float ry)
	{
		float s = Mathf.Sin(ry);
		float c = Mathf.Cos(ry);

		// Laid out for row vectors: through GetMultiVectorMatrix this gives y' = c*y - s*z and z'
		// = s*y + c*z.
		Matrix.m00 =  1f; Matrix.m01 =  0f; Matrix.m02 =  0f; Matrix.m03 = 0f;
		Matrix.m10 =  0f; Matrix.m11 =   c; Matrix.m12 =   s; Matrix.m13 = 0f;
		Matrix.m20 =  0f; Matrix.m21 =  -s; Matrix.m22 =   c; Matrix.m23 = 0f;
		Matrix.m30 =  0f; Matrix.m31 =  0f; Matrix.m32 =  0f; Matrix.m33 = 1f;

		GetMultiMatrixMatrix(ref m0, Matrix, m1);
	}

	//y軸回転行列の生成
	//--------------------
	public static void GetRotMatrixY(ref Matrix4x4 m0, Matrix4x4 m1, float ry)
	{
		float s = Mathf.Sin(ry);
		float c = Mathf.Cos(ry);

		// Through GetMultiVectorMatrix this gives x' = c*x + s*z and z' = -s*x + c*z. Example: ry
		// = PI/2 turns (1,0,0) into (0,0,-1).
		Matrix.m00 =   c; Matrix.m01 = 0f; Matrix.m02 =  -s; Matrix.m03 = 0f;
		Matrix.m10 =  0f; Matrix.m11 = 1f; Matrix.m12 =  0f; Matrix.m13 = 0f;
		Matrix.m20 =   s; Matrix.m21 = 0f; Matrix.m22 =   c; Matrix.m23 = 0f;
		Matrix.m30 =  0f; Matrix.m31 = 0f; Matrix.m32 =  0f; Matrix.m33 = 1f;

		GetMultiMatrixMatrix(ref m0, Matrix, m1);
	}

	//z軸回転行列の生成
	//--------------------
	public static void GetRotMatrixZ(ref Matrix4x4 m0, Matrix4x4 m1, float ry)
	{
		float s = Mathf.Sin(ry);
		float c = Mathf.Cos(ry);

		// Through GetMultiVectorMatrix this gives x' = c*x - s*y and y' = s*x + c*y.
		Matrix.m00 =   c; Matrix.m01 =   s; Matrix.m02 =  0f; Matrix.m03 = 0f;
		Matrix.m10 =  -s; Matrix.m11 =   c; Matrix.m12 =  0f; Matrix.m13 = 0f;
		Matrix.m20 =  0f; Matrix.m21 =  0f; Matrix.m22 =  1f; Matrix.m23 = 0f;
		Matrix.m30 =  0f; Matrix.m31 =  0f; Matrix.m32 =  0f; Matrix.m33 = 1f;

		GetMultiMatrixMatrix(ref m0, Matrix, m1);

	}

	//ベクトルを指定された回転を掛けて、ベクトルを返す
	//--------------------
	public static void GetRotVectorY(ref Vector4 v0, Vector4 v1, float delta)
	{
		const float PI = 3.141592f;

		// Folds delta into roughly -PI..PI. Example: delta = 4 stays 4 after the first modulo, is
		// >= PI, and becomes -3.141592 + 0.858408 = -2.283184, the same angle less one turn.
		delta %= PI * 2.0f;
		if(delta >= PI)
		{
			delta = -PI + (delta % PI);
		}
		else if(delta <= -PI)
		{
			delta = PI + (delta % PI);
		}

		// refMatrix becomes the pure Y rotation, and v0 is v1 rotated as a row vector. Because v1
		// is a copy, v0 and v1 may be the same variable.
		GetRotMatrixY(ref refMatrix, Identity, delta);
		GetMultiVectorMatrix(ref v0, refMatrix, v1);
	}

	//Bezier曲線2Dの座標を求める
	//--------------------
	public static void GetBezierPos2D(ref Vector4 v0, Matrix4x4 p, float s0)
	{
		float t;

		t = 1.0f - s0;
		// Cubic Bernstein weights for s0. Example: s0 = 0.5 gives 0.125, 0.375, 0.375, 0.125. Row
		// 0 of p holds the four control x values and row 2 the four z values, so the point lies in
		// the x-z plane with y = 0.
		Vector.x = t * t * t;
		Vector.y = 3.0f * s0 * t * t;
		Vector.z = 3.0f * t * s0 * s0;
		Vector.w = s0 * s0 * s0;

		v0.x = InnerProductW(p.GetRow(0), Vector);
		v0.y = 0f;
		v0.z = InnerProductW(p.GetRow(2), Vector);
		v0.w = 1;
	}

	//Bezier曲線2dの接線ベクトルを求める
	//--------------------
	public static void GetBezierCurve2D(ref Vector4 v0, Matrix4x4 p, float s0)
	{
		float t;

		t = s0 * s0;
		// These are the Bernstein weight derivatives divided by 3: -(1-s)^2, (1-s)(1-3s), s(2-3s),
		// s^2. The dropped factor does not matter because the result is normalized. At s0 = 0 the
		// weights are -1, 1, 0, 0, which gives the direction from control point 0 to control point
		// 1.
		Vector.x = (-1.0f * t) + (2.0f * s0) - 1.0f;
		Vector.y = 1.0f - (4.0f * s0) + (3.0f * t);
		Vector.z = (2.0f * s0) - (3.0f * t);
		Vector.w = t;

		v0.x = InnerProductW(p.GetRow(0), Vector);
		v0.y = 0f;
		v0.z = InnerProductW(p.GetRow(2), Vector);
		// w is cleared so that NormalizeVector, which includes w, scales only the x-z direction.
		v0.w = 0f;

		CMathLib.NormalizeVector(v0, ref v0);
	}

	//クォータニオン
	//------------------
	public static void GetMultiQuaternion(ref Quaternion ret, Quaternion left, Quaternion right)
	{
		float t;
		float x, y, z, w;

		// Hamilton product with x as the scalar part and (y, z, w) as the vector part. left and
		// right are copies, so ret may be the same variable as either one.
		t = (left.x * right.x);
		x = -(left.y * right.y);
		y = -(left.z * right.z);
		z = -(left.w * right.w);
		ret.x = t + x + y + z;

		t = (left.x * right.y);
		x = (right.x * left.y);
		y = (left.z * right.w);
		z = -(left.w * right.z);
		ret.y = t + x + y + z;

		t = (left.x * right.z);
		x = (right.x * left.z);
		y = (left.w * right.y);
		z = -(left.y * right.w);
		ret.z = t + x + y + z;

		t = (left.x * right.w);
		x = (right.x * left.w);
		y = (left.y * right.z);
		z = -(left.z * right.y);
		ret.w = t + x + y + z;
	}

	//--------------------
	public static void MakeRotationalQuaternion(ref Quaternion ret, float radian, float AxisX, float AxisY, float AxisZ)
	{
		float t;

		t = (AxisX * AxisX) + (AxisY * AxisY) + (AxisZ * AxisZ);
		// A zero-length axis sets all four components to zero instead of dividing by zero.
		if (t <= 0.0)
		{
			ret.Set(0.0f, 0.0f, 0.0f, 0.0f); return;
		}
		t = (float)(1.0 / System.Math.Sqrt(t));
		AxisX *= t; AxisY *= t; AxisZ *= t;
		radian *= 0.5f;
		t = Mathf.Sin(radian);
		// cos(radian/2) goes in x and sin(radian/2) times the unit axis goes in y, z, w. This
		// matches GetMultiQuaternion's layout, not Unity's, where w is the scalar.
		ret.x = Mathf.Cos(radian);
		ret.y = t * AxisX;
		ret.z = t * AxisY;
		ret.w = t * AxisZ;
	}

//数学系----------------------------------------
	//--------------------
	public static float RadianCorrect(float rad)
	{
		// At most one full turn is added or subtracted, so only inputs within about -3PI..3PI end
		// up inside -PI..PI. Example: 4 becomes -2.283184, but 10 becomes 3.716816.
		if (rad > 3.141592f) rad -= 3.141592f * 2.0f;
		if (rad < -3.141592f) rad += 3.141592f * 2.0f;
		return rad;
	}

	//--------------------
	public static float GetLength2Pos(Vector4 vec1, Vector4 vec2)
	{
		float dx = System.Math.Abs(vec1.x - vec2.x);
		float dy = System.Math.Abs(vec1.y - vec2.y);
		float dz = System.Math.Abs(vec1.z - vec2.z);
		float length;

		// Euclidean distance over x, y and z only; w is ignored.
		length = (float)System.Math.Sqrt((dx * dx) + (dy * dy) + (dz * dz));
		return length;
	}

	//文字列から数値変換
	//--------------------
	public static float fast_atof(char[] c)
	{
		float ret;
		// Returns whatever fast_atof_move_const writes through its out parameter.
		fast_atof_move_const(c, out ret);

		return(ret);
	}

	//--------------------
	public static void fast_atof_move_const(char[] c, out float fOut)
	{
		fOut = 0.0f;
	}
}

//----------------------end file
