using UnityEngine;

public class PathNode : MonoBehaviour
{
    public enum NodeType { Start, Middle, End }

    public PathNode nextNode;
    public NodeType type;

	void Awake ()
	{
		// Nodes are only editor markers, so they are invisible and non-colliding at runtime.
		renderer.enabled = false;
		collider.enabled = false;
	}

    void OnDrawGizmos()
    {
        // Snaps the node to y 0.1 every gizmo draw, which also moves it in the scene.
        transform.position = new Vector3(transform.position.x, 0.1f, transform.position.z);

        // End nodes, and the lone node of a one-node path, have no nextNode, so drawing a line
        // from them would fail.
        if (type == NodeType.End || nextNode == null)
        {
            return;
        }
        Gizmos.color = Color.black;
        Gizmos.DrawLine(transform.position, nextNode.transform.position);
    }	
}
