/*
 * A grid cell where something can be placed. Awake scales it to a flat Size by Size tile and hides
 * it, and Start destroys it when it is marked Disable. Clicking an empty cell hides the previous
 * DataStorage.SelectedCell, shows and stores this one, and plays the parent's audio. ActivateCell
 * sets the cell's emptiness and its layer together.
 */
using UnityEngine;

public class TDCell : MonoBehaviour {
    public enum StateCell { Enable, Disable };
    public StateCell stateCell;
    private bool _isEmpty = true;   //check if instance of object has already planted here.
	private float _size = 1.0f;     //row collumn metter
	private bool _isHighlighted;   //check if this cell is highlighted
    private Vector2 _matrixPos = Vector2.zero;   //row / collumn index in matrix
    /// <summary>
    /// Awake replaces this value through ColorAlpha before the cell is ever shown.
    /// </summary>
    private Color _colorAlpha = new Color(255,255,255,75);
    private enum ColorState
    {
        Normal, Hover
    }

    private bool _activateCell = true;
    private AudioSource audioParent;

    public bool IsEmpty
    {
        get
        {
            return _isEmpty;
        }
        set
        {
            _isEmpty = value;
        }
    }

    public float Size
    {
        get
        {
            return _size;
        }
        set
        {
            _size = value;
        }
    }

    public Vector2 MatrixPos
    {
        get
        {
            return _matrixPos;
        }
        set
        {
            _matrixPos = value;
            // Example: MatrixPos (2,3) names the object cell_23.
            name = "cell_" + value.x + "" + value.y;
        }
    }

    /// <summary>
    /// Normal gives half-transparent white, and every other state, Hover included, gives opaque
    /// white.
    /// </summary>
    Color State(ColorState _colorState)
    {
        switch (_colorState)
        {
            case ColorState.Normal:
                return new Color(1.0f, 1.0f, 1.0f, 0.5f);
            default:
                return new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
    }

    public Color ColorAlpha
    {
        get
        {
            return _colorAlpha;
        }
        set
        {
            _colorAlpha = value;
            // The color is written to the material, so it applies even while the renderer is
            // disabled.
            renderer.material.color = value;
        }
    }

    public bool IsHighlighted
    {
        get
        {
            return _isHighlighted;
        }
        set
        {
            _isHighlighted = value;
        }
    }

    public bool ActivateCell
    {
        get
        {
            return _activateCell;
        }
        set
        {
            _activateCell = value;
            // Activating a cell also marks it empty, and deactivating marks it occupied, which
            // makes OnMouseDown ignore it.
            IsEmpty = value;
            if (value)
            {
                // Active cells go on layer 9, and inactive cells return to the default layer 0.
                gameObject.layer = 9;
            }
            else
            {
                gameObject.layer = 0;
            }
        }
    }

    void Awake()
    {
        // The height is flattened to 0.01 so the cell lies as a thin tile.
        transform.localScale = new Vector3(Size, 0.01f, Size);
        ColorAlpha = State(ColorState.Normal);
		//defaut color on every start
		renderer.enabled = false;
    }

    void Start()
    {
        if (stateCell == StateCell.Disable)
        {
            // Disabled cells are removed when play starts, and in the editor OnDrawGizmos marks
            // them red.
            Destroy(gameObject);
        }
    }

	void OnMouseDown ()
	{
		// Occupied cells cannot be selected.
		if (IsEmpty == false) {
			return;
		}
		
		if (DataStorage.Instance.SelectedCell != null)
		{
			DataStorage.Instance.SelectedCell.IsHighlighted = false;
			DataStorage.Instance.SelectedCell.renderer.enabled = false;
		}
		IsHighlighted = true;
		renderer.enabled = true;
		DataStorage.Instance.SelectedCell = this;
        // The click sound plays from the parent's AudioSource, so the cell needs a parent.
        transform.parent.audio.Play();
	}

    void OnDrawGizmos()
    {
        if (stateCell == StateCell.Disable)
        {
        	Gizmos.color = new Color(1.0f, 0.0f, 0.0f, 0.5f);
        	// The half-unit offset on x and z centers the 1 by 1 square on the area starting at
        	// the cell's position.
        	Gizmos.DrawCube(transform.position + new Vector3(0.5f, 0.001f, 0.5f) , new Vector3(1, 0, 1));
		}
    }
}
