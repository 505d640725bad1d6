using UnityEngine;

public class MeshDeform : MonoBehaviour {

	public Vector3 relativeVelocity;

	// Update is called once per frame
	void Update () {

		transform.Translate(relativeVelocity * Time.deltaTime);

	}

	void OnCollisionEnter (Collision collision) {

		MeshFilter filter = collision.collider.GetComponent<MeshFilter>();
		// Reading .mesh makes a per-object copy, so other objects sharing the mesh are not
		// deformed. A collider with no MeshFilter throws here.
		Mesh mesh = filter.mesh;
		
		Vector3[] vertices = mesh.vertices;
		// The contact point and normal are moved into the collider's local space, because the
		// vertices are stored there.
		Vector3 localPoint = collision.collider.transform.InverseTransformPoint(collision.contacts[0].point);
		float forceMagnitude = relativeVelocity.magnitude;
		Vector3 localForce = collision.collider.transform.InverseTransformDirection(-collision.contacts[0].normal);

		for (int i = 0; i < vertices.Length; i++) {
			// compute how strong the vertex should be displaced
			float distance = Vector3.Distance(vertices[i], localPoint);
			Vector3 vertexToContact = vertices[i]-localPoint;

			// Speed doubles as the radius, with falloff to zero at the edge. At speed 2, a vertex
			// 0.5 away moves 75% of the unit push.
			if(vertexToContact.magnitude < forceMagnitude){

				float deformAmount = 1f-vertexToContact.magnitude/forceMagnitude;
				Vector3 force = localForce*deformAmount;

				// move the vertex
				vertices[i] += force;
			}

		}

		// update the mesh with the moved vertices
		mesh.vertices = vertices;
		mesh.RecalculateBounds();

	}

}
