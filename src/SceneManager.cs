/*
 * Builds a square grid of map tiles and keeps the viewer at its middle by moving whole columns and
 * rows from one side to the other, so the map seems endless. Start makes one EntityManager per
 * tile asset and calls NewScene, which fills partMap with sceneSize by sceneSize tiles.
 * UpdateScene turns a world position into a wrapped tile index. When that index changes,
 * SetMapFromPart shifts tiles until the tile found there sits in the middle of the order lists
 * coumnNum and lineNum, then raises mapMov. Other objects are wrapped with FormatGameObjPosition,
 * and GetFood searches tiles for food.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡(地图)管理类
/// </summary>
class SceneManager : MonoBehaviour
{
    [SerializeField]
    int sceneSize = 10;//地图大小

    public SceneCellPart[] assets;//地图瓦片

    private SceneCellPart[,] partMap;

    public float partW = 120, partH = 120;

    int mapSizeX, mapSizeZ;
	//因为是封闭式地图当中心点坐标
	Vector3 HeroPoint;
	
	public MapFormat mapMov;

    /// <summary>
    /// coumnNum and lineNum hold tile indices in their current order from low to high coordinate;
    /// each tile move updates them to match the tiles' positions.
    /// </summary>
    private List<int> coumnNum=new List<int>();
    private List<int> lineNum = new List<int>();

	/// <summary>
	/// -1 means no centre tile yet, so the next SetMapFromPart always shifts.
	/// </summary>
	int nowPartX = -1;
	int nowPartZ = -1;

	Dictionary<int, EntityManager> assetMangers = new Dictionary<int, EntityManager>();
    
    public float AllScore
    {
        get
        {
            float allScore = 0;
            // Before a map exists the total is 0.
            if (partMap != null)
            {
                for (int i = 0; i < sceneSize; i++)
                {
                    for (int j = 0; j < sceneSize; j++)
                    {
                        allScore += partMap[i, j].AllScore;
                    }
                }
            }
            return allScore;
        }
    }

    public float CellScore
    {
        get
        {
            // Mean score per tile: a total of 500 on a 10 by 10 map gives 5.
            return AllScore / sceneSize / sceneSize;
        }
    }

    public float MaxHoleSize
    {
        get
        {
            // With the 120 by 120 defaults and a size of 10 this is 1200, the full map width.
            return  Mathf.Max(partW, partH) * sceneSize;
        }
    }

    public float CellSize
    {
        get
        {
            return Mathf.Max(partW, partH);
        }
    }

    private void Start()
    {
        for (int i = 0; i < assets.Length; i++)
        {
            // One EntityManager per asset index. Tiles are drawn from these, so they must exist
            // before NewScene.
            if (!assetMangers.ContainsKey(i))
            {
                assetMangers.Add(i, new EntityManager(assets[i]));
            }

        }
        NewScene();
    }

    /// <summary>
    /// 创建地图瓦片
    /// </summary>
    /// <param name="sizeX">长度为瓦片数量</param>
    /// <param name="sizeY">宽度为瓦片数量</param>
    /// <returns></returns>
    private SceneCellPart[,] CreatPart(int sizeX, int sizeY)
    {
        SceneCellPart[,] map = new SceneCellPart[sizeX, sizeY];

        // The order lists restart as 0 to size-1, matching the tiles' first layout.
        lineNum.Clear();
        coumnNum.Clear();
        for (int x = 0; x < sizeX; x++)
        {
            lineNum.Add(x);
            for (int y = 0; y < sizeY; y++)
            {
                if (coumnNum.Count < sizeY)
                {
                    coumnNum.Add(y);
                }
                // The int overload of Random.Range excludes the top, so tiles use assets 1 to
                // Length-1, and tile (0,0) always uses asset 0.
                int assetIndex = Random.Range(1, assets.Length);
                if (x == 0 && y == 0)
                {
                    assetIndex = 0;
                }

               map[x, y] = (SceneCellPart)assetMangers[assetIndex].Creat(transform);

                // Tile (x, y) starts at local (x*partW, 0, y*partH); with 120-unit tiles, (2,3)
                // sits at (240, 0, 360).
                Vector3 cellPosition = new Vector3(x * partW, 0, y * partH);
                map[x, y].transform.localPosition = cellPosition;
            }
        }

        return map;
    }
	/// <summary>
	/// 创建新地图
	/// </summary>
    public void NewScene()
    {
		nowPartX = -1;
		nowPartZ = -1;
        // Old tiles are handed back through DestroyEntity before the new grid is built.
        if (partMap != null)
        {
            foreach (SceneCellPart part in partMap)
            {
                part.DestroyEntity();
            }
        }
        partMap = CreatPart(sceneSize, sceneSize);
        mapSizeX = sceneSize;
		mapSizeZ = sceneSize;
    }
	/// <summary>
	/// 更新地图
	/// </summary>
	/// <param name="viewWorldPosition">格子中心参考点</param>
	public void UpdateScene(Vector3 viewWorldPosition)
    {
        HeroPoint = viewWorldPosition;
        // X and Z are each turned into a tile index, and the grid is shifted to centre on that
        // tile.
        SetMapFromPart(GetPosInTitle(viewWorldPosition.x, partW), GetPosInTitle(viewWorldPosition.z, partH)); 
    }
	//根据格子参考点换算为在地图上的X或Z坐标
	private int GetPosInTitle(float point ,float cellSize)
	{
		// Rounds to the nearest cell and wraps into 0 to mapSizeX-1, negatives included: -130 with
		// 120-unit cells rounds to -1, -1 % 10 is -1, and (-1 + 10) % 10 gives 9.
		return (Mathf.RoundToInt (point / cellSize) % mapSizeX + mapSizeX) % mapSizeX;
	}
	//地图中央坐标
	private Vector3 MapCenter()
	{
		int x=GetPosInTitle (HeroPoint.x, partW);
		int z=GetPosInTitle (HeroPoint.z, partH);


		// World position of the tile under HeroPoint, which UpdateScene sets.
		return partMap[x,z].transform.position; 
	}

    //最小X值
    private float MapX_Min()
    {
        // Half the map width lies on each side of the centre tile: a centre at x 0 with the
        // defaults gives -600.
        return MapCenter().x - partW * sceneSize / 2;
    }

    //最大X值
    private float MapX_Max()
    {
        return MapCenter().x + partW * sceneSize / 2;
    }

    //最小Z值
    private float MapZ_Min()
    {
        return MapCenter().z - partH * sceneSize / 2;
    }

    //最大Z值
    private float MapZ_Max()
    {
        return MapCenter().z + partH * sceneSize / 2;
    }

    /// <summary>
    /// 刷新对象位置 超出地图边界会生成在地图另外一侧
    /// </summary>
    /// <param name="objTrans">目标对象位置Transform</param>
    public void FormatGameObjPosition(Transform objTrans)
    {
        float posX = objTrans.position.x;
        float posZ = objTrans.position.z;
        // Wrapping carries the overshoot across: with bounds -600 and 600, x 650 becomes -600 + 50
        // = -550.
        if (posX > MapX_Max())
        {
            posX = MapX_Min() + (posX - MapX_Max());
        }
        if (posX < MapX_Min())
        {
            posX = MapX_Max() + (posX - MapX_Min());
        }
        if (posZ > MapZ_Max())
        {
            posZ = MapZ_Min() + (posZ - MapZ_Max());
        }
        if (posZ < MapZ_Min())
        {
            posZ = MapZ_Max() + (posZ - MapZ_Min());
        }
        objTrans.localPosition = new Vector3(posX, objTrans.localPosition.y, posZ);
    }
   
    /// <summary>
    /// 从X或Y轴中获取参考格子
    /// </summary>
    /// <param name="tile"></param>
    /// <param name="order"></param>
    /// <returns></returns>
	private int MovnumFromInpart(int tile, List<int> order)
    {
        // Finds the tile's index in the order list; the result is how many slots it lies before
        // the middle. With 10 entries and the tile at index 7, 10/2 - 7 gives -2.
        int partNum = 0;
        for (int i = 0; i < order.Count; i++)
        {
            if (tile == order[i])
            {
                break;
            }
            partNum++;
        }
        return order.Count / 2 - partNum;
    }
	/// <summary>
	/// 配置新的地图瓦片以适配新的参考格子
	/// </summary>
	/// <param name="x"></param>
	/// <param name="z"></param>
	private void SetMapFromPart(int x,int z)
	{
		// Nothing changes while the viewer stays in the same tile.
		if (x == nowPartX && z == nowPartZ)
			return;
		int movX = MovnumFromInpart (x, coumnNum);
        int movZ = MovnumFromInpart(z, lineNum);
        Debug.Log("移动格子数量" + movX);
        Debug.Log("移动格子数量" + movZ);
        // A positive shift moves the high-x column to the low-x side, and a negative shift does
        // the reverse. Each step brings the found tile one slot closer to the middle.
        if (movX > 0)
        {
            for (int i = 0; i < movX; i++)
            {
                MovCoumnLift();
            }
        }
        else
        {
            for (int i = Mathf.Abs(movX); i > 0; i--)
            {
                MovCoumnRight();
            }
        }
        // Rows follow the same rule: positive moves the high-z row to the low-z side, negative
        // moves the low-z row to the high-z side.
        if (movZ > 0)
        {
            for (int i = 0; i < movZ; i++)
            {
                MovCoumnAfter();
            }
        }
        else
        {
            for (int i = Mathf.Abs(movZ); i > 0; i--)
            {
                MovCoumnFront();
            }
        }
        nowPartX = x;
        nowPartZ = z;
        // mapMov is raised only after a shift, once the new centre is stored.
        if (mapMov != null)
        {
            mapMov();
        }
    }

	//地图数据更新
	private void MovCoumnLift()
	{
		/*
		 *                配置前 -------->               配置后
		 *  +-----+-----+-----+-----+-----+ -    0,0 1,0 2,0 3,0 4,0 5,0
		 *  |0,0  | 1,0 | 2,0 | 3,0 | 4,0 |     0,1 1,1 2,1 3,1 4,1 5,1
		 *  +-----+-----+-----+-----+-----+     0,2 1,2 2,2 3,2 4,2 5,2
		 *  |0,1  | 1,1 | 2,1 | 3,1 | 4,1 |  -- 0,3 1,3 2,3 3,3 4,3 5,3       将移出地图部分的格子在左边重生
		 *  +-----+-----+-----+-----+-----+     0,4 1,4 2,4 3,4 4,4 5,4       
		 *  |0,2  | 1,2 | 2,2 | 3,2 | 4,2 |     0,5 1,5 2,5 3,5 4,5 5,5
		 *  +-----+-----+-----+-----+-----+
		 *  |0,3  | 1,3 | 2,3 | 3,3 | 4,3 | 
		 *  +-----+-----+-----+-----+-----+ -
		 *  |     |     |     |     |     |
		 *  +-----+-----+-----+-----+-----+
		 *             配置前 -----------------> 配置后
		 *  |  +  |     |     |     |     |  +  
		 *  +-----+-----+-----+-----+-----+     
		 *  |0,0  |3.0  |6.0  |9.0  |12.0 |  
		 *  +-----+-----+-----+-----+-----+
		 *  |0.5  |3.5  |6.5  |9.5  |12.5 | 
		 *  +-----+-----+-----+-----+-----+ 
		 *  |  -  |     |     |     |     |
		 *  +-----+-----+-----+-----+-----+
		 */


		int moveTitle = coumnNum[coumnNum.Count - 1];

		//设置地图行距格子改变坐标
		float offsetX = partMap [coumnNum [0], 0].transform.localPosition.x - partW;
		// The last column in order moves one tile width before the current first column. If that
		// first column is at x 0 and partW is 120, every tile of the moved column goes to x -120
		// and keeps its z.
		for (int line = 0; line < mapSizeZ; line++) {
			//分配瓦片
			Vector3 curpos = partMap [moveTitle, line].transform.localPosition;
			Vector3 newpos = new Vector3 (offsetX, 0, curpos.z);
			partMap [moveTitle, line].transform.localPosition =newpos;
			partMap[moveTitle,line].UpdatePosition();
		}
		//从队右边取第一个格子放到做开始位置
		coumnNum.RemoveAt(coumnNum.Count-1);
		// The moved index becomes first in the order, so later shifts find the new edge.
		coumnNum.Insert (0, moveTitle);
	}

	/// <summary>
	/// 将第一个格子通过滚动放到最后一个
	/// </summary>
	private void MovCoumnRight()
	{
		/* 
		 *        配置前 -------->               配置后
		 *  0,0 1,0 2,0 3,0 4,0 5,0             0,0 1,0 2,0 3,0 4,0 5,0   
		 *  0,1 1,1 2,1 3,1 4,1 5,1             0,1 1,1 2,1 3,1 4,1 5,1  
		 *  0,2 1,2 2,2 3,2 4,2 5,2          +  0,2 1,2 2,2 3,2 4,2 5,2  -
		 *  0,3 1,3 2,3 3,3 4,3 5,3          |  0,3 1,3 2,3 3,3 4,3 5,3  | 
		 *  0,4 1,4 2,4 3,4 4,4 5,4          |  0,4 1,4 2,4 3,4 4,4 5,4  | 
		 *  0,5 1,5 2,5 3,5 4,5 5,5         -   0,5 1,5 2,5 3,5 4,5 5,5  +
		 *
		 *        配置前 -------->               配置后
		 *      0   3   6   9   12  15             3   6   9   12  15  18
		 *      0   3   6   9   12  15             3   6   9   12  15  18
		 *  +   0   3   6   9   12  15         -   3   6   9   12  15  18   +
		 *  | 　  3   6   9   12  15  18         |   6   9   12  15  18  21   |
		 *  | 　  3   6   9   12  15  18         |   6   9   12  15  18  21   | 
		 *  -   3   6   9   12  15  18         +   6   9   12  15  18  21   -
		 */
		int oldTitle=coumnNum[0];
		// The first column in order goes one tile width past the last: a last column at x 1080
		// with partW 120 sends it to 1200.
		float offsetX=partMap[coumnNum[
			coumnNum.Count-1],0].transform.localPosition.x+partW;
		for (int line = 0; line < mapSizeZ; line++) {
			Vector3 curpos = partMap [oldTitle, line].transform.localPosition;
			Vector3 newpos = new Vector3 (offsetX, 0, curpos.z);
			partMap [oldTitle, line].transform.localPosition =newpos;
			partMap[oldTitle,line].UpdatePosition();
		}
		// Its index goes to the end of the order.
		coumnNum.RemoveAt(0);
		coumnNum.Add (oldTitle);
	}

	/// <summary>
	/// 将最后一行格子向地图上集合
	/// </summary>
	private void MovCoumnFront()
	{
		/* 
		 *             配置前 --------------> 配置后
		 *  0,0   1,0   2,0   3,0   4,0   5,0
		 *  0,1   1,1   2,1   3,1   4,1   5,1
		 *  0,2   1,2   2,2   3,2   4,2   5,2
		 *  0,3   1,3   2,3   3,3   4,3   5,3
		 *  ================================
		 *  0,4   1,4   2,4   3,4   4,4   5,4
		 *  0,5   1,5   2,5   3,5   4,5   5,5
		 * 
		 * ______________________________________
		 * 
		 *             配置前 ---------------> 配置后
		 *  -3.5  -2.5  -1.5  -0.5   0.5   1.5
		 *  -3.0  -2.0  -1.0   0.0   1.0   2.0
		 *  -2.5  -1.5  -0.5   0.5   1.5   2.5
		 *  -2.0  -1.0   0.0   1.0   2.0   3.0
		 *  ==================================
		 *  -1.5  -0.5   0.5   1.5   2.5   3.5
		 *  -1.0   0.0   1.0   2.0   3.0   4.0
		 * */
		Debug.Log("向前移动一格");
		int oldLine=lineNum[0];
		// The first row in order moves one tile height beyond the last row's z, read from column
		// 0.
		float offsetZ = partMap [0, lineNum[lineNum.Count - 1]].transform.localPosition.z+partH;
		for (int title = 0; title < mapSizeX; title++) {
			Debug.Log(partMap [title, oldLine].transform.name+"====>>"+offsetZ);
			Vector3 curPos=partMap[title,oldLine].transform.localPosition;
			Vector3 newPos=new Vector3(curPos.x,0,offsetZ);
			partMap [title, oldLine].transform.localPosition = newPos;
			partMap [title, oldLine].UpdatePosition ();
		}
		lineNum.RemoveAt(0);
		lineNum.Add (oldLine);
	}
	/// <summary>
	/// 将第一行格子放到最前面
	/// </summary>
	private void MovCoumnAfter()
	{
		/* 
		 *        配置前 ----------> 配置后
		 *  0,0  1,0  2,0  3,0  4,0  5,0
		 *  0,1  1,1  2,1  3,1  4,1  5,1  
		 *  0,2  1,2  2,2  3,2  4,2  5,2 
		 *  0,3  1,3  2,3  3,3  4,3  5,3 
		 *  ============================ 
		 *  0,4  1,4  2,4  3,4  4,4  5,4 
		 *  0,5  1,5  2,5  3,5  4,5  5,5
		 *
		 *  ___________________________
		 *
		 *          配置前 ---------->配置后
		 * -31.5 -23.5 -15.5 -7.5  0.5  8.5 
		 * -27.0 -19.0 -11.0 -3.0  5.0 13.0
		 * -22.5 -14.5  -6.5  1.5 9.5  17.5
		 * -18.0 -10.0  -2.0  6.0 14.0 22.0
		 * =================================
		 * -13.5  -5.5   2.5 10.5 18.5 26.5
		 * -9.0   -1.0   7.0 15.0 23.0 31.0
		 */
		Debug.Log("向后移动一格");
		int oldLine=lineNum[lineNum.Count-1];
		// The last row in order goes one tile height before the first row's z, and its index moves
		// to the front.
		float offsetZ = partMap [0, lineNum[0]].transform.localPosition.z-partH;
		for (int title = 0; title < mapSizeX; title++) {
			Debug.Log(partMap [title, oldLine].transform.name+"====>>"+offsetZ);
			Vector3 curPos=partMap[title,oldLine].transform.localPosition;
			Vector3 newPos=new Vector3(curPos.x,0,offsetZ);
			partMap [title, oldLine].transform.localPosition = newPos;
			partMap [title, oldLine].UpdatePosition ();
		}
		lineNum.RemoveAt(lineNum.Count-1);
		lineNum.Insert(0,oldLine);
	}
	public delegate void MapFormat();

  /// <summary>
  /// 获取目标格子中食物
  /// </summary>
  /// <param name="hole"></param>
  /// <returns></returns>
    public Food GetFood(Hole hole)
    {        
        int titleX= GetPosInTitle(hole.transform.position.x, partW);
        int titleZ = GetPosInTitle(hole.transform.position.z, partH);
        // The tile under the hole is tried first, with hole.Radius passed to the tile's search.
        Food item = partMap[titleX, titleZ].GetFood(hole.Radius);
        //在当前格子中搜索不到食物时遍历寻找
        if (item == null)
        {
            // As a fallback, scans every other tile in index order and stops at the first find;
            // null is returned when no tile has food.
            for (int i = 0; i < sceneSize; i++)
            {
                for (int j = 0; j < sceneSize; j++)
                {
                    if (titleX != i || titleZ != j)
                    {
                        item = partMap[i, j].GetFood(hole.Radius);
                        if (item != null)
                        {
                            break;
                        }
                    }
                }
                if (item != null)
                {
                    break;
                }
            }
        }
        return item;
    }
}
