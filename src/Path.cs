/*
 * Collects the child nodes named node_0 to node_(n-1) into an ordered path, marks the first as
 * Start, the last as End and the rest as Middle, and links each node to the next while turning it
 * to face that node.
 */
using UnityEngine;

public class Path : MonoBehaviour
{	
	public PathNode[] nodes;
	
	void Awake ()
	{
		nodes = new PathNode[transform.childCount];
		
		for (int i = 0; i < transform.childCount; i++)
		{
			// Children must be named node_0 upward with no gaps; a missing name makes FindChild
			// return null and GetComponent throw.
			nodes[i] = transform.FindChild("node_" + i).GetComponent<PathNode>();
			
			if (i == 0)
			{
				// The first node is pinned to y 0 and z 31.5, keeping only its x.
				nodes[i].transform.position = new Vector3(nodes[i].transform.position.x, 0, 31.5f);
				nodes[i].type = PathNode.NodeType.Start;
			}
			else if (i == transform.childCount - 1)
			{
				nodes[i].type = PathNode.NodeType.End;
			}
			else
			{
				nodes[i].type = PathNode.NodeType.Middle;
			}
			
			if (i < transform.childCount - 1)
			{
				var nextNode = transform.FindChild("node_" + (i + 1)).GetComponent<PathNode>();
				nodes[i].transform.LookAt(nextNode.transform);
				nodes[i].nextNode = nextNode;
			}
		}
	}

    /// <summary>
    /// Rebuilding in the editor keeps the node links and facings current while the path is
    /// selected.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        Awake();      
    }
}
