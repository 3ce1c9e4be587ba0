/*
 * Holds five fixed 5×15 board layouts. SetDFGCMap makes one current, sets mapGao and mapKuan, and
 * allocates zeroed DFGCmapSz and DFGCmapDP of the same size. It must run before the queries, which
 * scan DFGCmapGZ within those bounds. GetMapNum counts cells other than −1, and GetMapTypeNum
 * counts cells equal to one value. GetDipiLvNum lists [row, col] for cells of value 1 whose
 * Role.dipiPlayer entry isn't 1, and GetDCDH picks Num of those at random.
 */
using UnityEngine;
using System.Collections;

public class mapNum : MonoBehaviour {	
		public   static int[,]  DFGCmapGZ; 
		private static int[,] map0 = new int [,] {
			{7,1,6,1,1,1,0,1,2,-1,7,1,1,6,4},
			{0,-1,0,-1,4,-1,2,-1,0,1,0,-1,-1,-1,0},
			{2,-1,2,3,0,7,0,-1,5,-1,2,1,1,1,5},
			{0,-1,0,-1,2,-1,2,-1,0,3,0,-1,-1,-1,0},
			{5,1,2,1,0,-1,0,6,2,-1,4,1,1,1,2}
			};
		private static int[,] map1 = new int [,] {
			{7,2,1,1,5,6,4,2,1,1,1,3,2,7,-1},
			{0,-1,-1,-1,-1,-1,0,-1,-1,-1,-1,0,-1,0,1},
			{4,1,1,1,-1,1,2,1,1,1,-1,2,-1,-1,5},
			{0,-1,-1,5,3,0,-1,-1,-1,0,7,0,6,-1,0},
			{2,1,0,2,-1,2,1,1,1,2,-1,-1,2,4,2}
			};
		private static int[,] map2 = new int [,] {
			{6,5,1,1,1,6,1,1,1,2,1,1,1,1,7},
			{0,-1,-1,2,-1,-1,-1,2,-1,-1,2,-1,-1,-1,2},
			{2,-1,3,0,1,1,4,0,7,-1,0,6,1,1,0},
			{0,-1,2,-1,-1,-1,0,-1,0,-1,4,-1,-1,-1,2},
			{4,7,0,1,1,5,2,-1,5,3,0,1,1,1,2}
			};
		private static int[,] map3 = new int [,] {
			{1,1,1,7,1,1,1,1,2,1,1,1,1,-1,-1},
			{4,-1,0,-1,2,-1,0,-1,-1,-1,2,-1,0,7,1},
			{0,-1,2,3,4,1,2,6,-1,1,0,3,2,-1,0},
			{5,6,-1,0,-1,-1,-1,0,7,2,-1,0,-1,6,5},
			{-1,2,1,2,1,1,1,5,-1,4,1,2,1,2,-1}		
			};
		private static int[,] map4 = new int [,] {
			{6,2,1,1,1,-1,1,1,7,1,-1,5,1,1,-1},
			{2,-1,-1,-1,0,3,0,-1,-1,2,1,0,-1,2,6},
			{4,1,7,1,2,-1,5,1,1,4,-1,2,7,-1,0},
			{0,-1,-1,-1,0,1,2,-1,-1,0,-1,-1,2,-1,5},
			{5,1,1,2,4,-1,2,6,1,2,3,1,4,1,2}		
			};

	public static int[,]  DFGCmapSz; 
	public static int[,]  DFGCmapDP; 
	public static int mapGao = 0;
	public static int mapKuan = 0;
	void Start () {
	}
	void Update () {
	}
	/// <summary>
	/// Rebuilds the candidate list on each pass and draws a random index. If that index was already
	/// taken and i is below the candidate count, the pass is repeated, so with 10 candidates and
	/// Num = 3 the three picks are distinct. Each entry is an int[] {row, col}.
	/// </summary>
	public static ArrayList GetDCDH(int Num){
		ArrayList arrDipi = new ArrayList();
		int[] arrInt = new int[Num];
		for(int i =0;i<Num;i++){
			ArrayList arr = GetDipiLvNum();
			
			int max = arr.Count;
			int arrIndex = Random.Range(0,max);
			bool chongfu = false;
			for(int j =0;j<i;j++){
				if(arrInt[j] == arrIndex){
					chongfu = true;
					break;
				}
			}
			if(chongfu && i < max){
				i--;
				continue;
			}
			arrDipi.Add(arr[arrIndex]);
			arrInt[i] = arrIndex;
		}
		return arrDipi;
	}
	public static ArrayList GetDipiLvNum(){
		ArrayList arr = new ArrayList();
		for(int i=0;i<mapGao;i++){
			for(int j=0;j<mapKuan;j++){
				if(DFGCmapGZ[i,j]==1&&Role.dipiPlayer[i,j]!=1){
					arr.Add(new int[]{i,j});
				}
			}
		}
		return arr;
	}
	public static int GetMapNum(){
		int i = 0;
		for(int j =0;j<mapGao;j++){
			for(int k =0;k<mapKuan;k++){
				if(DFGCmapGZ[j,k]>-1){
					i++;
				}
			}
		}
		return i;
	}
	public static int GetMapTypeNum(int Type){
		int i = 0;
		for(int j =0;j<mapGao;j++){
			for(int k =0;k<mapKuan;k++){
				if(DFGCmapGZ[j,k]==Type){
					i++;
				}
			}
		}
		return i;
	}
	/// <summary>
	/// A map outside 0–4 keeps the previous layout, which must then already be set. Every call
	/// replaces DFGCmapSz and DFGCmapDP with new zeroed arrays.
	/// </summary>
	public static void SetDFGCMap(int map){
		switch (map){
		case 0:
			DFGCmapGZ = map0;
			break;
		case 1:
			DFGCmapGZ = map1;
			break;
		case 2:
			DFGCmapGZ = map2;
			break;
		case 3:
			DFGCmapGZ = map3;
			break;
		case 4:
			DFGCmapGZ = map4;
			break;
		}
		// GetLength(0) is the row count (5) and GetLength(1) the column count (15).
		mapGao = DFGCmapGZ.GetLength(0);
		mapKuan = DFGCmapGZ.GetLength(1);
		DFGCmapSz = new int[mapGao,mapKuan];
		DFGCmapDP = new int[mapGao,mapKuan];
	}

}
