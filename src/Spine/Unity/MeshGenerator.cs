/*
 * Hands a mesh generator's vertex, UV and color arrays, along with a count, to delegate callbacks.
 * Because the struct is copied, only the array references are copied, so a handler that writes
 * into the arrays changes the shared buffers.
 */
using UnityEngine;

namespace Spine.Unity {
	public struct MeshGeneratorBuffers {
		public int vertexCount;
		public Vector3[] vertexBuffer;
		public Vector2[] uvBuffer;
		public Color32[] colorBuffer;
		public MeshGenerator meshGenerator;
	}

	public delegate void MeshGeneratorDelegate (MeshGeneratorBuffers buffers);
}
