/*
 * Saves and restores one game under an integer slot number through SavaLoad, and keeps a few
 * global values and a score table directly in PlayerPrefs. Save and Load run the same three steps
 * in the same order: land-plot tables, the four actors, then game-wide values. Each load writes
 * back into the same static fields and role objects that the matching save read from, using the
 * same key names. The map index saved with a slot is read back by LoadMap, not by Load. The score
 * table is reread, updated and rewritten as a whole each time a score is added.
 */
using UnityEngine;
using System;
using Rand = System.Random;
using Random = UnityEngine.Random;
public class GameSave : MonoBehaviour {
	
	public static void Save(int ident)
	{
		SaveRoleBase(ident );
		SaveActor(ident);
		SaveMission(ident);
	}
	public static void  Load(int ident)
	{
		LoadRoleBase(ident );
		LoadActor(ident);
		LoadMission(ident); 
	}
	public static void  LoadMap(int ident)
	{
		// Reads only the map index that SaveMission stores under "map" in this slot.
		SavaLoad.LoadInt(ident,"map",ref Loading.map);
		}
	static void SaveRoleBase(int ident )
		{
		// Each plot table is stored whole as a multi-dimensional int array; these three keys must
		// match the ones LoadRoleBase reads.
		SavaLoad.SaveIntMulArray(ident,"DengJi",Role.dipiLevel);
		SavaLoad.SaveIntMulArray(ident,"GuiShu",Role.dipiPlayer);
		SavaLoad.SaveIntMulArray(ident,"ChaFeng",Role.dipiFeng);
	}
	//存储地皮数据
	static void LoadRoleBase(int ident)
		{
		SavaLoad.LoadIntMulArray(ident,"DengJi",ref Role.dipiLevel);
		SavaLoad.LoadIntMulArray(ident,"GuiShu",ref Role.dipiPlayer);
		SavaLoad.LoadIntMulArray(ident,"ChaFeng",ref Role.dipiFeng);
	}
	//读取
	static void SaveActor(int ident)
	{
		// A fixed count of four actors is read from yindong.role[0..3]. Keys get the prefix
		// "Actor0" to "Actor3", so each actor's values stay apart within the slot.
		for(int i =0;i<4;i++)
		{
			string sPr ="Actor" +i;//固定头key
			Role role =yindong.role[i];
			// Position is packed as [x, y] so that it is stored under one key.
			int[] xy =new int[2];
			xy[0] =role.x;
			xy[1] =role.y;
			SavaLoad.SaveIntArray(ident,sPr+"xy",xy);
			SavaLoad.SaveIntArray(ident,sPr+"arrayLProp", role.arrayLProp);
			SavaLoad.SaveIntMulArray(ident,sPr+"propArray", role.arrayProp);
			// Flags are stored as 1 or 0; LoadActor treats any value above zero as true.
			SavaLoad.SaveInt(ident,sPr+"Ai", role.isAi ? 1:0);
			SavaLoad.SaveInt(ident,sPr+"LastFx", role.lastFx);
			SavaLoad.SaveInt(ident,sPr+"Prison", role.isPrison ?1 :0);
			SavaLoad.SaveInt(ident,sPr+"GameOver", role.isGameOver?1:0);
			SavaLoad.SaveIntArray(ident,sPr+"Buff", role.arrayHHProp); 
			SavaLoad.SaveInt(ident,sPr+"Money", role.GetMoney()); 
			SavaLoad.SaveInt(ident,sPr+"deposit", role.GetDeposit()); 
			SavaLoad.SaveInt(ident,sPr+"roleindex", role.roleIndex); 
		}
		
	}
	static void LoadActor(int ident)
	{
		for(int i =0;i<4;i++)
		{
			string sPr ="Actor" +i;//固定头key
			Role role =yindong.role[i];
			// A fresh two-element array is passed by ref, and x and y are then taken from indexes
			// 0 and 1.
			int[] xy =new int[2];
			SavaLoad.LoadIntArray(ident,sPr+"xy",ref xy);
			role.x =xy[0];
			role.y =xy[1];
			SavaLoad.LoadIntArray(ident,sPr+"arrayLProp", ref role.arrayLProp);
			SavaLoad.LoadIntMulArray(ident,sPr+"propArray", ref role.arrayProp );
			int r =0;
			SavaLoad.LoadInt(ident,sPr+"Ai", ref r);
			 role.isAi=r>0;
			SavaLoad.LoadInt(ident,sPr+"LastFx", ref role.lastFx);
			int pri =0;
			SavaLoad.LoadInt(ident,sPr+"Prison", ref pri);
			role.isPrison =pri>0;
			int gOver =0;
			SavaLoad.LoadInt(ident,sPr+"GameOver", ref gOver);
			 role.isGameOver =gOver>0;
			SavaLoad.LoadIntArray(ident,sPr+"Buff", ref role.arrayHHProp); 
			int mon =0;
			SavaLoad.LoadInt(ident,sPr+"Money", ref mon);
			role.setMoney(mon); 
		    int dep=0;
			SavaLoad.LoadInt(ident,sPr+"deposit", ref dep);
			role.setDeposit(dep); 
			// roleIndex must be restored before the next line, which uses it to look up the
			// display name in duihuaText.roleName.
			SavaLoad.LoadInt(ident,sPr+"roleindex", ref role.roleIndex);
			role.roleName = duihuaText.roleName[role.roleIndex];
			// Runs last for each actor, after every saved field of that actor is back in place.
			role.arrayPropPl();
			 
		}
	}
	 public static void SaveMission( int ident) {
		 //各实例当前回合数保存
		SavaLoad.SaveInt(ident, "HuiHeShu", yindong.Rounds);
		 //各实例地图
		SavaLoad.SaveInt(ident, "map", Loading.map);
		SavaLoad.SaveInt(ident, "initmap", Role.initMap);
		//当前行动人物
		SavaLoad.SaveInt(ident, "indexPlayer", yindong.indexPlayer);
		//时间控制
		SavaLoad.SaveInt(ident, "TimeNum", PlayPanelControl.ppc.timeNum);
		 //保存玩家角色选择
		SavaLoad.SaveIntArray(ident, "roleIndex", Loading.roleIndex);
		 //保存玩家初始化默认批次
		SavaLoad.SaveInt(ident, "chushiMosi", Loading.chushiMosi);
		 //银行资金
		SavaLoad.SaveInt(ident, "BankMoney", Role.Bank_Money);
		 //大厂大会渐涨
		SavaLoad.SaveInt(ident, "DCDHJF", yindong.yind.DCDH);
	 }
			 
	 
	 
	  /// <summary>
	  /// Reads the same keys SaveMission writes, apart from "map".
	  /// </summary>
	  public static void LoadMission(int ident) {
		 //各实例当前回合数保存
        SavaLoad.LoadInt(ident, "HuiHeShu",ref yindong.Rounds);
		SavaLoad.LoadInt(ident, "initmap",ref  Role.initMap);
		//当前行动人物
	 
		SavaLoad.LoadInt(ident, "indexPlayer", ref yindong.indexPlayer);
		//时间控制
		SavaLoad.LoadInt(ident, "TimeNum", ref PlayPanelControl.ppc.timeNum);
		 //保存玩家角色选择
		SavaLoad.LoadIntArray(ident, "roleIndex", ref Loading.roleIndex);
		 //保存玩家初始化默认批次
		SavaLoad.LoadInt(ident, "chushiMosi", ref Loading.chushiMosi);
		//银行资金
		SavaLoad.LoadInt(ident, "BankMoney", ref Role.Bank_Money);
		 //大厂大会渐涨
		SavaLoad.LoadInt(ident, "DCDHJF", ref yindong.yind.DCDH);

	 }
	 //保存当前最后的地图
	 public static void SaveNormalMapIndex(int index )
	 {
		// Stored in PlayerPrefs with no slot number, so one value is shared by all slots.
		PlayerPrefs.SetInt("NormalMapIndex", index);
			
	 }
	 //读取最后地图
	  public static int LoadNormalMapIndex()
	 {
		 // Returns 0 if the key was never set.
		 return PlayerPrefs.GetInt("NormalMapIndex");
	 }
	 //保存当前标识结束类型
	 public static void SaveIdent(int ident )
	 {
		PlayerPrefs.SetInt("Ident", ident);
			
	 }
	 //读取地皮标识
	  public static int LoadIdent()
	 {
		 return PlayerPrefs.GetInt("Ident");
	 }
	 //保存当前锦囊地图
	  public static void SaveJqMap()
	 {
		PlayerPrefs.SetInt("JqMap", selectmap.JqMap);
			
	 }
	 //读取锦囊地图
	  public static int LoadJqMap()
	 {
		 return PlayerPrefs.GetInt("JqMap");
	 }
	 //是否存档
	  public static void SaveIsCundang(int ident)
	 {
		// The key is the slot number followed by "isCundang", for example "2isCundang" for slot 2.
		// Only 1 is written, so LoadIsCundang returns 1 for a saved slot and 0 otherwise.
		PlayerPrefs.SetInt(ident+"isCundang", 1);
			
	 }
	 //读取存档
	  public static int LoadIsCundang(int ident)
	 {
		 return PlayerPrefs.GetInt(ident+"isCundang");
	 }
	 //保存游戏分数排行
	 public static void SavePaiHange(paihang _pai,int datalength)
	 {
		// The table is rebuilt from PlayerPrefs with datalength entries, so callers must pass the
		// same length every time.
		paihang[] _paihang =LoadPaiHange(datalength);
		for(int i=0;i<_paihang.Length;i++)
		{
			// Finds the first entry with less money than the new one, so an equal score stays
			// ahead of it. If none is lower, the table is written back unchanged.
			if(_pai.money>_paihang[i].money)
			{
				
				// Shifts entries from i down by one and drops the last one. Example: moneys
				// [500,300,100] with new 400 gives i=1, then [500,300,300], then [500,400,300].
				for(int j =_paihang.Length-1;j>i;j--)
				{
					_paihang[j].actor=_paihang[j-1].actor;
					_paihang[j].map=_paihang[j-1].map;
					_paihang[j].money=_paihang[j-1].money;
					_paihang[j].time=_paihang[j-1].time;
				}
				_paihang[i].actor=_pai.actor;
				_paihang[i].map=_pai.map;
				_paihang[i].money=_pai.money;
				_paihang[i].time=_pai.time;
				break;}
			
		}
			
		for(int i=0;i<datalength;i++)
		{
		PlayerPrefs.SetString("paihangtime"+i, _paihang[i].time);
		PlayerPrefs.SetInt("paihangmoney"+i, _paihang[i].money);
		PlayerPrefs.SetInt("paihangmap"+i, _paihang[i].map);
		PlayerPrefs.SetInt("paihangactor"+i, _paihang[i].actor);	
		}

			

	}
	 //读取分数排行榜
	  public static paihang[] LoadPaiHange(int length)
	 {
		// Keys that were never set give an empty time and zeros, so on a fresh table any positive
		// score goes in at the top.
		paihang[] _paihang = new paihang[length];
		
		for(int i=0;i<length;i++)
		{
			_paihang[i] =new paihang();
			_paihang[i].time =	PlayerPrefs.GetString("paihangtime"+i);
			_paihang[i].money =	PlayerPrefs.GetInt("paihangmoney"+i);
			_paihang[i].map =	PlayerPrefs.GetInt("paihangmap"+i);
			_paihang[i].actor =	PlayerPrefs.GetInt("paihangactor"+i);

		}
		return _paihang;
	 }
	  /// <summary>
	  /// Takes data[low] as the pivot and moves values from the right end into the hole at v and
	  /// from the left end into the hole at w until the two meet. The pivot is dropped into that
	  /// spot and its index is returned. Example: [3,1,4,2] becomes [2,1,3,4] and returns 2.
	  /// </summary>
	  static int partion(int[] data, int low, int high) {
        int v = low;
        int w = high;
        int pivota = data[low];

        while (v < w)
        {
            // pivotaに比較して小さいものを探す
            while (v < w && data[w] >= pivota)
                w--;

            // 範囲を調整
            if (v < w)
                data[v++] = data[w];

            // pivotaに比較して大きいものを探す
            while (v < w && data[v] <= pivota)
                v++;

            // 範囲を調整
            if (v < w)
                data[w--] = data[v];
        }

        data[v] = pivota;
        return v;
    }
    //並び替えメソッド
     static void QuickSort(int[] data, int low, int high) {

        // Ranges of zero or one element end the recursion; the pivot's own index is left out of
        // both halves.
        if (low < high) {
            // ピボットより大きい・小さい部分の２つに分ける
            int p = partion(data, low, high);

            // ２つに分けたそれぞれの部分配列.を再帰表現
            QuickSort(data, low, p - 1);
            QuickSort(data, p + 1, high);
        }

    }
}
