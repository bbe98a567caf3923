/*
 * Static helpers that change a Matrix4x4 in place by left-multiplying it with a pure translation,
 * rotation or scale matrix. Each new step therefore applies after the transforms already in the
 * matrix. The float and Euler overloads only build the Vector3 or Quaternion and forward it.
 */
namespace EnergyBarToolkit
{

using UnityEngine;

public class MadMatrix
{
	
	public static void Translate(ref Matrix4x4 matrix, float x, float y, float z)
	{
		Translate(ref matrix, new Vector3(x, y, z));
	}

	public static void Translate(ref Matrix4x4 matrix, Vector3 vector)
	{
		// Because the new matrix goes on the left, calling Translate and then Scale also scales
		// the earlier translation.
		matrix = Matrix4x4.TRS(vector, Quaternion.identity, Vector3.one) * matrix;
	}

	public static void Rotate(ref Matrix4x4 matrix, float x, float y, float z)
	{
		Rotate(ref matrix, Quaternion.Euler(x, y, z));
	}
	
	public static void Rotate(ref Matrix4x4 matrix, Vector3 rotate)
	{
		Rotate(ref matrix, Quaternion.Euler(rotate));
	}

	public static void Rotate(ref Matrix4x4 matrix, Quaternion rotate)
	{
		matrix = Matrix4x4.TRS(Vector3.zero, rotate, Vector3.one) * matrix;
	}

	public static void Scale(ref Matrix4x4 matrix, float x, float y, float z)
	{
		Scale(ref matrix, new Vector3(x, y, z));
	}
	
	public static void Scale(ref Matrix4x4 matrix, Vector3 scale)
	{
		matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale) * matrix;
	}

}

}
