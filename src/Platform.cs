/*
 * Builds a columns × rows grid of TDCell instances under this object, spaces them by the cell's
 * Size along X and Z, and records each cell's grid coordinates in MatrixPos.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    public TDCell cellPrefab;
    public int rows = 2;
    public int columns = 2;

    public void Build()
    {
        for (int x = 0; x < columns; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                NewCell(new Vector2(x, y));
            }
        }
    }

    void NewCell(Vector2 _pos)
    {
        var cell = Instantiate(cellPrefab, Vector3.zero, Quaternion.identity) as TDCell;
        cell.transform.parent = transform;
        // With a Size of 2, the cell at grid (1, 0) lands at world position (2, 0, 0).
        cell.transform.position = new Vector3(_pos.x * cell.Size, 0, _pos.y * cell.Size);

        cell.MatrixPos = _pos;
    }
}
