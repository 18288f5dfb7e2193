/*
 * Places the active parks in a grid of 180-unit cells, centering each row around x = 0 and
 * stacking rows downward from y = 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LayoutPark : MonoBehaviour
{
    public static LayoutPark _instance;
    public List<Park> parks;
    private float w = 180f;
    private float h = 180f;
    private int maxCol;
    private int maxRow;
    private int row;
    private int col;
    private float x;
    private float y;
    void Awake()
    {
        _instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        RefreshLayout();
    }

    public void RefreshLayout()
    {
        var tmplist = parks.Where(item => item.gameObject.activeSelf).ToList();
        // Columns are ceil(count / 3), which keeps the grid to at most three rows; with no active
        // parks this is 0 and the loop below is skipped.
        maxCol = tmplist.Count / 3 + (tmplist.Count % 3 == 0 ? 0 : 1);
        if(maxCol!=0)
        {
            maxRow = tmplist.Count / maxCol + (tmplist.Count % maxCol == 0 ? 0 : 1);
        }
        for (int i = 0;i< tmplist.Count; i++)
        {
            row = i / maxCol;
            col = i % maxCol;
            // A partial last row is centered on its own item count: five parks give two columns,
            // row 0 at x = -90 and 90, and the lone last-row park at x = 0.
            x = col * w - 0.5f*w*(row == maxRow - 1 && tmplist.Count % maxCol != 0 ? tmplist.Count % maxCol : maxCol) + 0.5f*w;
            y = -row * h;
            tmplist[i].transform.localPosition = new Vector2(x, y);
        }
    }
}
