// Stands in for Vectrosity's VectorLine: a line that keeps its points, colour, width and type on a
// "Vector <name>" object, and draws nothing.
using UnityEngine;

namespace Vectrosity
{
	public enum LineType
	{
		Continuous,
		Discrete
	}

	public enum Joins
	{
		Fill,
		Weld,
		None
	}

	public class VectorLine
	{
		static Camera camera3D;
		public static int vectorLayer3D;

		public string name;
		public Vector3[] points3;
		public Color color;
		public Material material;
		public float lineWidth;
		public LineType lineType;
		public Joins joins;
		public float textureScale;
		public GameObject vectorObject;

		public VectorLine(string name, Vector3[] points, Color color, Material material, float width, LineType lineType, Joins joins)
		{
			this.name = name;
			points3 = points;
			this.color = color;
			this.material = material;
			lineWidth = width;
			this.lineType = lineType;
			this.joins = joins;
			vectorObject = new GameObject("Vector " + name);
			vectorObject.layer = vectorLayer3D;
		}

		public static void SetCamera3D(Camera camera)
		{
			camera3D = camera;
		}

		public void SetColor(Color color)
		{
			this.color = color;
		}

		public void SetTextureScale(Transform transform, float textureScale)
		{
			this.textureScale = textureScale;
		}

		/// <summary>
		/// Draws nothing here, unlike Vectrosity, which builds and shows the line.
		/// </summary>
		public void Draw3D()
		{
		}
	}
}
