/*
 * Builds a curved vertical strip mesh when the component is enabled. The strip is an arc of radius
 * r spanning fov degrees around +Z, 2h tall, and split into length-1 quads whose vertices, UVs,
 * colors and triangles are written into the MeshFilter's mesh.
 */
using UnityEngine;

public class MeshMaker : MonoBehaviour {
	private Mesh mesh;
	public int length = 100;
	public float r = 10;
	public float fov = 60;
	public float h = 5;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable() {
		MeshFilter filter = gameObject.GetComponent<MeshFilter>();
		mesh = filter.mesh;
        mesh.Clear();
		// Each arc point gives a vertex pair: the even index is the bottom at y=-h and the odd
		// index is the top at y=+h.
		Vector3[] vertices = new Vector3[length * 2];
		Vector2[] uv = new Vector2[length * 2];
		Color[] colors = new Color[length * 2];
		Vector3[] normals = new Vector3[length * 2];
		int[] triangles = new int[(length-1) * 2 * 3];

		//写顶点
		float halfFov = fov/2;
		// length must be at least 2 to form a quad; with fov 60 and length 100 each step is about
		// 0.606 degrees.
		float deltaDegree = fov / (length-1);
		// The sweep runs from 120 down to 60 degrees for fov 60, so x goes from negative to
		// positive.
		float startDegree = 90+halfFov;
		for (int i=0; i< length; i++) {
			float currentDegree = startDegree - i * deltaDegree;
			vertices[i*2] = new Vector3(r * Mathf.Cos(currentDegree * Mathf.Deg2Rad), -h, r * Mathf.Sin(currentDegree * Mathf.Deg2Rad));

			print(vertices[i*2]);
			vertices[i*2+1] = new Vector3(r * Mathf.Cos(currentDegree * Mathf.Deg2Rad), h, r * Mathf.Sin(currentDegree * Mathf.Deg2Rad));
			print(vertices[i*2+1]);
            uv[i * 2] = new Vector2(i * 1f / (length - 1), 0);
            uv[i * 2 + 1] = new Vector2(i * 1f / (length - 1), 1);
            normals[i * 2] = Vector3.up;
            normals[i * 2 + 1] = Vector3.up;

            colors[i * 2] = Color.black;
            colors[i * 2 + 1] = Color.black;

		}

		//写三角形
		for (int i=0; i<length-1; i++) {
			// Quad i becomes triangles (2i, 2i+1, 2i+2) and (2i+3, 2i+2, 2i+1), which share the
			// diagonal between the top-left and bottom-right vertices.
			triangles[i*6] = i * 2;
			triangles[i*6+1] = i * 2 + 1;
			triangles[i*6+2] = i * 2 + 2;

			triangles[i*6+3] = i * 2 + 3;
			triangles[i*6+4] = i * 2 + 2;
			triangles[i*6+5] = i * 2 + 1;
		}

    
		// Vertices are assigned before triangles because Unity checks triangle indices against the
		// current vertex count.
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.colors = colors;
		mesh.triangles = triangles;
		filter.mesh = mesh;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
