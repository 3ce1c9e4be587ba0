/*
 * Holds one player's cash, bank deposit and prop-card counts, and also keeps the board state in
 * static arrays that every role shares: land level, owner and a per-lot value that one card sets
 * to 6. Money moves between cash, deposit, other roles and the static Bank_Money pool. When a debt
 * exceeds cash, ForceQuqian draws on the deposit with a penalty; if that is not enough, MaiDi
 * sells random lots and retries until the debt is paid or the role goes bankrupt. arrayPropPl
 * copies the counts in arrayLProp into arrayProp and sorts them, so that darwProp, run every
 * frame, can lay out the human player's props. ZhuProp applies the timed effects in arrayHHProp in
 * ascending id order through the shared yindong state.
 */
using UnityEngine;
using System.Collections;

public class Role : MonoBehaviour {
    /// <summary>
    /// Prop ids used as indexes into arrayHHProp by ZhuProp; they run from 0 to 9, while arrayLProp
    /// has 15 slots.
    /// </summary>
    public const int PROP_baoxian = 0;
    public const int PROP_chafeng = 1;
    public const int PROP_goudi = 2;
    public const int PROP_gouwu = 3;
    public const int PROP_shangjinKa = 4;
    public const int PROP_shenxing = 5;
    public const int PROP_wugui = 6;
    public const int PROP_wubu = 7;
    public const int PROP_zhangjia = 8;
    public const int PROP_zhuanxiang = 9;
	public int roleIndex ;
	public string roleName = string.Empty;
	private int money;
	public SpriteText moneyText;
	private int deposit;
    public SpriteText depositText;
    /// <summary>
    /// These arrays are shared by all roles and indexed [row, column], sized mapNum.mapGao by
    /// mapNum.mapKuan; dipiPlayer holds the owner's index plus one, so 0 marks an unowned lot.
    /// </summary>
    public static int[,] dipiLevel ;
    public static int[,] dipiPlayer ;
    public static int[,] dipiFeng ;

	/// <summary>
	/// Count of each prop the role holds, indexed by prop id; arrayPropPl reads from this array.
	/// </summary>
	public int[] arrayLProp = new int[15];

	/// <summary>
	/// Display order of props: column 0 is a count and column 1 the prop id it belongs to; after
	/// arrayPropPl the rows are in non-increasing count order.
	/// </summary>
	public int[,] arrayProp = new int[15,2];
	
	public int propNum;
	public SpriteText PropNumText;
	
	/// <summary>
	/// These are static, so one set of prop buttons, frames and count labels exists for the whole
	/// game; only a non-AI role fills and moves them.
	/// </summary>
	public static UIButton[] Prop = new UIButton[15];
	public static UIStateToggleBtn[] Propzi = new UIStateToggleBtn[15];
	public static SpriteText[] PropziNum = new SpriteText[15];
	
	public bool isAi;
	
	public int x;
	public int y;
	
    public bool isPrison ;
    /// <summary>
    /// Remaining prison turns; Update turns isPrison on while this is above 0, and baoshiKa clears
    /// both.
    /// </summary>
    public  int Prisonhh ;

    public bool isGameOver ;
    public int lastFx = -1;
    public static UIPanelManager Juqing;


    public GameObject mark;
    public GameObject waimark;

    /// <summary>
    /// Remaining turns of each timed prop effect, indexed by the PROP_ constants and counted down
    /// by ZhuProp.
    /// </summary>
    public int[] arrayHHProp = new int[10];

    /// <summary>
    /// Starting cash is picked by the constructor's init argument, so init must be 0, 1 or 2.
    /// </summary>
    public static int[] initMoney = new int[]{50000,100000,150000};
    public static int initMap = 0;

    /// <summary>
    /// Cost of each building level; MaiDiQian and goudiKa add up the first lv entries, so a level
    /// may be at most 3.
    /// </summary>
    public static int[] dipiGMMoney = new int[]{4000,6000,8000};
    public static int[] dipiGLMoney = new int[]{2000,4000,6000};

    /// <summary>
    /// Shared pool that interest, withdrawal penalties and payments to the bank move money in and
    /// out of.
    /// </summary>
    public static int  Bank_Money =0;


    public bool isShangjin ;
    public bool isYe;
    /// <summary>
    /// Round in which the wugui effect was set; wuguiKa does nothing during that same round.
    /// </summary>
    public int WuguiRounds;
/// <summary>
/// Binds the role to its cash, deposit and prop-count labels by player index and sets up the shared
/// map arrays; each new role replaces those static arrays with fresh zeroed ones, so roles must be
/// built before any land is owned.
/// </summary>
public Role(int index,bool isAI,int RoleIndex,int init ){

        moneyText = GameObject.Find( "/UICamera/moneylabel/moneyLabel" + index ).GetComponent<SpriteText>();
        depositText = GameObject.Find("/UICamera/depositlabel/depositLabel" + index).GetComponent<SpriteText>();
        PropNumText = GameObject.Find("UICamera/propNumLabel/propNumLabel" + index).GetComponent<SpriteText>();

        mark = GameObject.Find("UICamera/Mark/leftMark");
        waimark = GameObject.Find("UICamera/Mark/waiPropMark");
        dipiLevel = new int[ mapNum.mapGao , mapNum.mapKuan];
        dipiPlayer = new int[ mapNum.mapGao , mapNum.mapKuan];
        dipiFeng = new int[ mapNum.mapGao , mapNum.mapKuan];

                isAi = isAI;

                roleIndex = RoleIndex ;

                roleName = duihuaText.roleName[ roleIndex ];

                initMap =init;

                money = initMoney[ initMap ];

                deposit = 0;

                propNum = 0;

                GameObject kuang = Resources.Load( "Prop/PropHe/propzi" ) as GameObject;
                GameObject prnum = Resources.Load( "Prop/PropHe/PropNum" ) as GameObject;

               // For the human player only, this creates a button, a frame set to state i and a
               // count label for each prop id under /JuqingManager/DFGC; every role, AI included,
               // starts arrayProp with identity ids so that initarrayPr can look up counts.
               for (int i = 0; i < 15 ;i++) {
                    
                   if( isAi == false ){
                       var pr = (GameObject)Instantiate( Resources.Load("Prop/PropHe/prop" + i ) as GameObject ,Vector3.zero , Quaternion.identity );
                       pr.transform.parent = GameObject.Find("/JuqingManager/DFGC" ).transform ;
                       Prop[i] = pr.GetComponentInChildren<UIButton>();
                        
                       Prop[i].name = "prop"+ i;

                       pr = (GameObject)Instantiate(kuang, Vector3.zero,Quaternion.identity);
                        
                       pr.transform.parent = GameObject.Find("/JuqingManager/DFGC" ).transform ;
                       Propzi[i] = pr.GetComponentInChildren<UIStateToggleBtn>() ;
                       Propzi[i].controlIsEnabled = false;

                       Propzi[i].SetState( i );

//这个是道具数量                        
                       pr = (GameObject)Instantiate(prnum, Vector3.zero,Quaternion.identity);
                       pr.transform.parent = GameObject.Find( "/JuqingManager/DFGC" ).transform ;
                       PropziNum[i] = pr.GetComponentInChildren<SpriteText>();
                   }
                       arrayProp[ i , 1 ] = i ;
                }

                // When the PlayerPrefs value under "002" is 1, the human player gets 10 random
                // props, and an id can repeat; arrayPropPl then rebuilds the sorted view.
                for( int i = 0 ; i < 10 ; i ++ ){
                    if( isAi == false && PlayerPrefs.GetInt("002" ) == 1 ){
                        int rand = Random.Range( 0 , 15);
                        arrayLProp[ rand ] ++ ;
                        arrayProp[ rand,0] ++;
                    } 
                }
                kuang = null ;
                prnum = null ;
                Destroy(kuang);
                Destroy(prnum);
                arrayPropPl();
}
	
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
            // Layout and label text are refreshed every frame, so changes to money, deposit or
            // propNum appear on the next frame without an explicit call.
            darwProp();

        if (Prisonhh > 0) {
            isPrison = true;
        }
		moneyText.Text = money.ToString();
        depositText.Text = deposit.ToString();
        PropNumText.Text = propNum.ToString();
	}
	
	public void SetPrison( int hh ){
		Prisonhh = hh ;
	}
	
	public int GetMoney(){
		return money ;
	}
	
	
	/// <summary>
	/// Interest is taken from the bank pool: with deposit 10000 and rate 0.05, both sides move by
	/// 500, computed from the deposit before it grows and truncated by the cast.
	/// </summary>
	public  void  jiaLixi(float Interest_rate){
        Bank_Money-= (int)(deposit * Interest_rate) ;
		deposit+= (int)(deposit*Interest_rate) ;
	}
	
	/// <summary>
	/// Neither cunkuan nor qukuan checks the amount against the balance it is taken from.
	/// </summary>
	public void cunkuan (int qian){
		money-=qian;
		deposit+=qian;
	}
	
	public void qukuan(int qian){
		money+=qian;
		deposit-=qian;
	}
	
	public void jiaqian(int qian){
		money+=qian;
	}
	public void jianqian(int qian){
		money-=qian;
	}
	
	public int GetDeposit(){
		return deposit ;
	}
	
	public void setDeposit ( int de ){
		deposit = de ;
	}
	
	/// <summary>
	/// Recomputes propNum as the sum of arrayLProp after refreshing the arrayProp counts; a
	/// negative count is not added and is reset to 0.
	/// </summary>
	public void PropNumJs () {
		initarrayPr();
		propNum = 0 ;
		for ( int i = 0 ; i < 15 ; i++ ) {
			if( arrayLProp[ i ] >= 0 ){
				propNum += arrayLProp[ i ];
			}else{
				arrayLProp[ i ] = 0;
			}
		}
		if( propNum < 0 ){
			propNum = 0 ;
		}
	}

    /// <summary>
    /// Refreshes column 0 from arrayLProp through the prop id in column 1, so the row order stays
    /// while the counts update.
    /// </summary>
    public void initarrayPr()
    {
        for (int i = 0; i < arrayLProp.Length; i++)
        {
            arrayProp[i, 0] = arrayLProp[arrayProp[i, 1]];
        }
    }

    /// <summary>
    /// The order of steps matters: ResetProp parks every prop widget at waimark, PropNumJs
    /// refreshes the counts, and the double loop then swaps whole rows whenever row i has a larger
    /// count than row j. This leaves counts in non-increasing order; for example, counts {1,3} swap
    /// at i=1, j=0 to give {3,1}.
    /// </summary>
    public void arrayPropPl()
    {
        ResetProp();
        PropNumJs();
        int num = 0;
        for (int i = 0; i < 15; i++)
        {
            for (int j = 0; j < 15; j++)
            {
                if (arrayProp[i, 0] > arrayProp[j, 0])
                {
                    num = arrayProp[i, 0];
                    arrayProp[i, 0] = arrayProp[j, 0];
                    arrayProp[j, 0] = num;

                    num = arrayProp[i, 1];
                    arrayProp[i, 1] = arrayProp[j, 1];
                    arrayProp[j, 1] = num;
                }
            }
        }
    }

    /// <summary>
    /// Only raises the count; the sorted view and propNum stay stale until arrayPropPl runs.
    /// </summary>
    public void addProp(int id)
    {
        arrayLProp[id]++;
    }

    /// <summary>
    /// Grants one prop with an id drawn evenly from all 15, then rebuilds the display order.
    /// </summary>
    public void sjAddProp()
    {
        int rand = UnityEngine.Random.Range(0, arrayLProp.Length);
        arrayLProp[rand]++;
         arrayPropPl();
    }


    

    /// <summary>
    /// Removes one prop, choosing evenly among the ids with a positive count no matter how many of
    /// each are held; the first pass sizes heldProps and the second fills it. Nothing happens while
    /// propNum is 0.
    /// </summary>
    public void sjDeleteProp()
    {
        if (propNum > 0)
        {
            int num = 0;
            for (int i = 0; i < arrayLProp.Length; i++)
            {
                if (arrayLProp[i] > 0)
                {
                    num++;
                }
            }
            int[] heldProps = new int[num];
            num = 0;
            for (int i = 0;i < arrayLProp.Length ; i++)
            {
                if (arrayLProp[i] > 0)
                {
                    heldProps[num] = i;
                    num++;
                }
            }
            int r = UnityEngine.Random.Range(0, heldProps.Length);
            arrayLProp[heldProps[r]]--;
             arrayPropPl();
        }
    }



     Vector3 AirVector3 = new Vector3();
    /// <summary>
    /// For the human player, shows one page of sorted slots: slots 0 to 7 when isYe is false,
    /// otherwise slots 8 to 14 shifted back to start at mark. Slots are 68 units apart, so slot 2
    /// sits 136 right of mark; the frame sits 8 left and 14 down, the count label 30 left and 24
    /// up, both one unit lower in z. Slots with count 0 are skipped and stay where ResetProp put
    /// them.
    /// </summary>
    public void darwProp()
    {

        if (!isAi)
        {
            int jiange = 68;
            if (!isYe) {
                for (int i = 0; i < 15; i++) {
                    if (arrayProp[i, 0] != 0 && i < 8) {

                        AirVector3.Set(mark.transform.position.x + i * jiange, mark.transform.position.y, mark.transform.position.z);
                        Prop[arrayProp[i, 1]].transform.position = AirVector3;

                        AirVector3.Set(mark.transform.position.x - 8 +  i * jiange , mark.transform.position.y - 14, mark.transform.position.z - 1);
                        Propzi[arrayProp[i, 1]].transform.position = AirVector3;

                        AirVector3.Set(mark.transform.position.x - 30 + i * jiange, mark.transform.position.y + 24, mark.transform.position.z - 1);
                        PropziNum[arrayProp[i, 1]].Text = arrayProp[i, 0] + "";
                        PropziNum[arrayProp[i, 1]].transform.position = AirVector3;
                    }
                }
            }
            else {
                 for (int i = 0; i < 15; i++) {
                    if (arrayProp[i,0] != 0&&i>=8) {
                        AirVector3.Set(mark.transform.position.x+((i-8) * jiange), mark.transform.position.y, mark.transform.position.z);
                        Prop[arrayProp[i, 1]].transform.position = AirVector3;

                        AirVector3.Set(mark.transform.position.x - 8 +((i - 8) * jiange), mark.transform.position.y-14, mark.transform.position.z - 1);
                        Propzi[arrayProp[i, 1]].transform.position = AirVector3;

                        AirVector3.Set(mark.transform.position.x - 30 + ((i - 8) * jiange), mark.transform.position.y+24, mark.transform.position.z - 1);
                        PropziNum[arrayProp[i, 1]].Text = arrayProp[i, 0] + "";
                        PropziNum[arrayProp[i, 1]].transform.position = AirVector3;
                    }

                }
            }
        } 
    }

    /// <summary>
    /// Parks all 15 widgets at waimark so that props no longer held do not stay at old slot
    /// positions; AI roles have no widgets.
    /// </summary>
    public void ResetProp() {
        if (!isAi)
        {
            for (int i = 0; i < 15; i++)
            {
                    AirVector3.Set(waimark.transform.position.x, waimark.transform.position.y, waimark.transform.position.z);
                    Prop[i].transform.position = AirVector3;
                    Propzi[i].transform.position = AirVector3;
                    PropziNum[i].transform.position = AirVector3; 
            }
        }
    }


/// <summary>
/// 获取玩家土地
/// </summary>
/// <param name="index"> 地皮数组中玩家的序号</param>
/// <returns>返回地皮数组下标</returns>
    public ArrayList GetPlayerDipi ( int index  ){
        // Scans the whole shared map and collects {row, column} pairs whose stored owner equals
        // index + 1; the list is empty when the player owns nothing.
        ArrayList arraylist = new ArrayList();

         for (int i = 0; i < dipiPlayer.GetLength(0); i++) {
             for (int j = 0; j < dipiPlayer.GetLength(1); j++) {
                 if (dipiPlayer[i, j] == index + 1) {
                        arraylist.Add(new int[]{ i , j });
                 }
             }
         }

        return arraylist;

    }

/// <summary>
/// 获取玩家的地皮数量
/// </summary>
/// <param name="index">地皮数组中玩家的序号</param>
/// <returns></returns>
    public int GetPlayerDipiNum( int index  ){
        // Same scan as GetPlayerDipi, counting matches instead of collecting them.
        int rang = 0 ;
         for (int i = 0; i < dipiPlayer.GetLength(0); i++) {
             for (int j = 0; j < dipiPlayer.GetLength(1); j++) {
                 if (dipiPlayer[i, j] == index + 1) {
                        rang++;
                 }
             }
         }
        return rang;
    }


    public int GetPlayerZongMoney(){
        return money + deposit;
    }


    /// <summary>
    /// 能的到旁分卡的人数
    /// </summary>
    /// <param name="index"> 玩家索引</param>
    /// <param name="ix"></param>
    /// <param name="iy"></param>
    /// <returns></returns>
    public int GetChafenkaNum( int index ,int ix ,int iy ) {
        // Counts lots owned by other players along row ix and column iy, starting 5 before the
        // centre (clipped at 0) and stopping before the smaller of centre + 5 and size - 1. For
        // example, iy = 2 scans columns 0 to 6. The lot (ix, iy) is visited by both loops, so it
        // counts twice if another player owns it.
        int renshu =0 ;
        for (int i = iy - 5 <= 0 ? 0 : iy - 5; i < (iy + 5 >= mapNum.mapKuan - 1 ? mapNum.mapKuan - 1: iy + 5) ; i++) {
             if( dipiPlayer[ix, i] != index+1 &&dipiPlayer[ix, i] != 0  ){
                 renshu++;
             }
         }
        
         for (int i = ix - 5 <= 0 ? 0 : ix - 5; i < (ix + 5 >= mapNum.mapGao - 1 ? mapNum.mapGao - 1 : ix + 5); i++) {
            if( dipiPlayer[i,iy] != index+1 && dipiPlayer[i, iy] != 0 ){
                renshu++;
            }
         }
         return renshu;
    }

    /// <summary>
    /// 强制强钱
    /// </summary>
    /// <param name="souyouren"></param>
    /// <param name="kouqian"></param>
    /// <param name="index"></param>
    public void ForceQuqian(int souyouren,int kouqian, int index)
    {
        // chae is the shortfall of cash against kouqian. The deposit pays only if chae is below
        // the deposit minus the penalty. With cash 1000, kouqian 3000, deposit 10000 and rate
        // 0.01: chae is 2000 and the penalty 200, and since 2000 < 9800 the deposit drops to 7800,
        // the bank gets 200, cash ends at 0 and souyouren receives 3000.
        int chae = kouqian - GetMoney();
        if (chae < deposit - ChengFaqian(chae))
        {
            money += chae;
            Bank_Money+= ChengFaqian(chae);
 
            deposit -= chae + ChengFaqian(chae);
            money -= kouqian;
            Debug.Log( money );
           yindong.role[souyouren].jiaqian(kouqian);
        }
        else
        {
            // Otherwise land is sold, and MaiDi calls back into this method until the debt is met
            // or no land is left.
            MaiDi( souyouren , kouqian , index , chae);
        }
    }

    /// <summary>
    /// Same as the overload above, except that the payment goes to Bank_Money instead of another
    /// role.
    /// </summary>
    public void ForceQuqian(int kouqian, int index)
    {
        int chae = kouqian - GetMoney();
        if (chae < deposit - ChengFaqian(chae))
        {
            money += chae;
            Bank_Money+= ChengFaqian(chae);
            
            deposit -= chae + ChengFaqian(chae);
            money -= kouqian;
            Bank_Money+= kouqian ;
        }
        else
        {
           MaiDi( kouqian , index ,  chae ) ;
        }
    }

    /// <summary>
    /// Withdrawal penalty: the part of the shortfall the deposit can cover, times ten times the
    /// interest rate; at rate 0.01 a shortfall of 2000 costs 200, truncated.
    /// </summary>
    public int ChengFaqian(int xuqu) {
        int wuzu = xuqu > deposit ? deposit : xuqu ;
        return ( int )( wuzu * ( yindong.Interest_rate *10 ) );
    }

    /// <summary>
    /// 卖地
    /// </summary>
    /// <param name="souyouren"></param>
    /// <param name="kouqian"></param>
    /// <param name="index"></param>
    /// <param name="xuqu"></param>
    public void MaiDi(int souyouren,int kouqian, int index , int xuqu){
        // Each pass sells one random lot for the sum of its level costs, clears its level, owner
        // and dipiFeng, adds the price to the deposit and retries the payment; each pass removes a
        // lot, so the recursion ends. With no land the role is bankrupt: the bank takes the
        // penalty, souyouren gets the rest of cash plus deposit, and both are set to zero.
        if( GetPlayerDipiNum(index) > 0 ){
            ArrayList arraylist  =  GetPlayerDipi( index );
            int rand = UnityEngine.Random.Range(0 , arraylist.Count);
            int[] nums = (int[])arraylist[rand];
            int lv = dipiLevel[nums[0], nums[1]];
            int qian = MaiDiQian(lv);
            dipiFeng[nums[0], nums[1]] = 0;
            dipiLevel[nums[0], nums[1]] = 0;
            dipiPlayer[nums[0], nums[1]] = 0; 
            deposit += qian;
            ForceQuqian(souyouren,kouqian, index);
        }else{
            Bank_Money+= ChengFaqian(xuqu) ;
            yindong.role[souyouren].jiaqian ( GetPlayerZongMoney() - ChengFaqian(xuqu) );
            money = 0;
            deposit = 0;
            isGameOver = true;
        }



    }

    /// <summary>
    /// 卖地
    /// </summary>
    /// <param name="kouqian"></param>
    /// <param name="index"></param>
    /// <param name="xuqu"></param>
    public void MaiDi( int kouqian , int index , int xuqu) {
        // Works like the overload above, but on bankruptcy the bank receives both the penalty and
        // the remainder.
        if (GetPlayerDipiNum(index) > 0) {
            ArrayList arraylist = GetPlayerDipi(index);
            int rand = UnityEngine.Random.Range(0, arraylist.Count);
            int[] nums = (int[])arraylist[rand];
            int lv = dipiLevel[nums[0], nums[1]];
            int qian = MaiDiQian(lv);
            dipiFeng[nums[0], nums[1]] = 0;
            dipiLevel[nums[0], nums[1]] = 0;
            dipiPlayer[nums[0], nums[1]] = 0;
            deposit += qian;
            ForceQuqian(kouqian, index);
        } else {

            Bank_Money+= ChengFaqian(xuqu);
            Bank_Money+=GetPlayerZongMoney()-ChengFaqian(xuqu);
            money = 0;
            deposit = 0;
            isGameOver = true;
        }
    }

    /// <summary>
    /// 卖地钱
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public int MaiDiQian(int lv) {
        // Sums the first lv level costs: level 2 gives 4000 + 6000 = 10000 and level 0 gives 0;
        // the local money hides the field.
        int money = 0;
        for (int i = 0; i < lv; i++) {
            money += dipiGMMoney[i];
        }
        return money;
    }

/// <summary>
/// 住道具
/// </summary>
/// <param name="ix"> 停留地皮 x</param>
/// <param name="iy"> 停留地皮 y </param>
/// <param name="irole"> 地皮物体数组 </param>
/// <param name="indexPlayer"> 玩家数组 </param>
    public void ZhuProp(int ix, int iy, Role[] irole, int indexPlayer)
    {
        // Effects run in ascending id order, which sets their precedence on yindong.run: shenxing
        // doubles it, a later wugui sets it to 1, and wubu after that sets it to 5. Each handler
        // first stores the current count and the case then lowers it by one; wugui lowers its own
        // count instead. Ids 2, 3 and 4 have no case.
        for (int i = 0; i < 10; i++) {
            if(arrayHHProp[i]>0){
                switch (i) {
                    case PROP_wugui:
                        wuguiKa();
                        break;
                    case PROP_shenxing:
                        shenxingKa( arrayHHProp[i] );
                        arrayHHProp[i]-=1;
                        break;
                    case PROP_wubu:
                        wubuKa( arrayHHProp[i]);
                        arrayHHProp[i]-=1;
                        
                        break;
                    case PROP_zhangjia:
                        zhangjiaKa( arrayHHProp[i]);
                        arrayHHProp[i]-=1;
                        break;
                    case PROP_zhuanxiang:
                        zhuanxiangKa(arrayHHProp[i]);
                        arrayHHProp[i]-=1;
                        break;
                    case PROP_chafeng:
                        chafengKa(arrayHHProp[i],ix, iy, indexPlayer);
                        arrayHHProp[i]-=1;
                        break;
                    case PROP_baoxian:
                        baoxianka(arrayHHProp[i]);
                        arrayHHProp[i]-=1;
                        break;
                        
                }

            }

        }

    }
    public void setMoney(int money) {
        this.money = money;
    }

    /// <summary>
    /// Clears the prison state and uses up one prop at id 0, without rebuilding the sorted view.
    /// </summary>
    public void baoshiKa(){
        isPrison = false ;
        Prisonhh = 0;
        arrayLProp[0]--;
    }

    public void baoxianka(int hh){
        arrayHHProp[PROP_baoxian] = hh;
        // Sets the shared flag only while the stored count is below 6; zhangjiaKa follows the same
        // rule for isDoubleMoney.
        if( hh < 6 ){
            yindong.isBaoxian = true ;
        }
    }

    /// <summary>
    /// Sets dipiFeng to 6 over the same row and column window as GetChafenkaNum, on each lot there
    /// not owned by indexPlayer, unowned lots included.
    /// </summary>
    public void chafengKa(int hh,int ix, int iy, int indexPlayer){
        arrayHHProp[PROP_chafeng] = hh;
        for (int i = iy - 5 <= 0 ? 0 : iy - 5; i < (iy + 5 >= mapNum.mapKuan - 1 ? mapNum.mapKuan - 1 : iy + 5); i++) {
            if (dipiPlayer[ix, i] != indexPlayer+1) {
                dipiFeng[ix, i] = 6;
           }
        }

        for (int i = ix - 5 <= 0 ? 0 : ix - 5; i < ( ix + 5 >= mapNum.mapGao - 1 ? mapNum.mapGao - 1 : ix + 5 ); i++) {
            if (dipiPlayer[i, iy] != indexPlayer+1) {
                dipiFeng[i, iy] = 6;
            }
        }
    }

    /// <summary>
    /// Lowers the level by one and frees the lot from its owner once the level reaches exactly 0.
    /// </summary>
    public void chaiwuKa( int ix , int iy){
        dipiLevel[ix , iy]--;
        if( dipiLevel[ix , iy] == 0 ){
            dipiPlayer[ix, iy] = 0;
        }
    }


    public void feidanKa(int ix ,int iy ) {
        // Clears both level and owner of the lot; dipiFeng is left as it is.
        dipiLevel[ix,iy] = 0;
        dipiPlayer[ix, iy] = 0;
    }

    /// <summary>
    /// Acts on a random lot of player ziji in the shared map: type 0 clears it, type 1 lowers its
    /// level, and type 2 puts this role under the wugui effect for 3 turns from the current round.
    /// When ziji owns no land, types 0 and 1 do nothing. The initiator faqiren then loses one prop
    /// at id 4 and the notice names both roles.
    /// </summary>
    public void fuchouKa(int faqiren,int ziji , int type){
        ArrayList arraylist = GetPlayerDipi(ziji);
         int rand = UnityEngine.Random.Range( 0 , arraylist.Count );
         int[] nums = new int[2];
         if( arraylist.Count != 0 ){
            nums = (int[])arraylist[rand];
        }
        switch ( type ) {
            case 0 : {
                if( arraylist.Count != 0 ){
                    feidanKa(nums[0], nums[1]);
                }
                break ;
            }
            case 1 : {
                if( arraylist.Count != 0 ){
                    chaiwuKa(nums[0], nums[1]);
                }
                break ;
            }
            case 2 : {
                arrayHHProp[PROP_wugui] = 3 ;
                WuguiRounds =  yindong.Rounds ;
                break;
            }

        }
        arraylist = null;
        yindong.role[faqiren].arrayLProp[4]--;
         yindong.role[faqiren].arrayPropPl();
         TishiMark.instance.CreateTiShi(yindong.role[faqiren].roleName+"对"+roleName + "使用了复仇卡.");
    }

    public void goudiKa( int ix , int iy , Role[] irole , int indexPlayer ){

        int qian =0;
        // The price is the sum of the lot's level costs, paid by indexPlayer to the current owner,
        // whose role index is dipiPlayer minus 1, so the lot must already be owned; ownership then
        // moves to indexPlayer.
        for (int i = 0; i < dipiLevel[ix, iy]; i++) {
                qian += dipiGMMoney[i];
        }
         irole[dipiPlayer[ix, iy] - 1].jiaqian(qian);
         irole[indexPlayer].jianqian(qian);
         dipiPlayer[ix, iy] = indexPlayer + 1;
    }

    public void jiahuoKa( Role[] irole,int faqiren,int beigongji, int type ) {
        bool bl = true;
        int ran = 0;
        // Keeps drawing until the index differs from both faqiren and beigongji, so the loop needs
        // at least three roles to end.
        while (bl) {
            ran = UnityEngine.Random.Range(0, irole.GetLength(0));
            if( ran != faqiren&&ran != beigongji ){
                bl = false;
            }
        }
        // The third role ran receives the same effects as in fuchouKa; beigongji then loses one
        // prop at id 9 and is named in the notice as the user.
        ArrayList arraylist = GetPlayerDipi(ran);
        int rand = UnityEngine.Random.Range(0, arraylist.Count);
        int[] nums = new int[2];
        if (arraylist.Count != 0) {
            nums = (int[])arraylist[rand];
        }
        switch (type) {
            case 0:
                {
                    if (arraylist.Count != 0) {
                        irole[ran].feidanKa(nums[0], nums[1]);
                    }
                    break;
                }
            case 1:
                {
                    if (arraylist.Count != 0) {
                        irole[ran].chaiwuKa(nums[0], nums[1]);
                    }
                    break;
                }
            case 2:
                {
                    irole[ran].arrayHHProp[PROP_wugui] = 3;
                    irole[ran].WuguiRounds = yindong.Rounds;
                    break;
                }

        }
        arraylist = null;
        irole[beigongji].arrayLProp[9]--;
        irole[beigongji].arrayPropPl();
         TishiMark.instance.CreateTiShi(irole[beigongji].roleName+"对"+irole[ran].roleName + "使用了嫁祸卡.");
    }

    public void shangjinKa() {
        isShangjin = true;
    }
    public void shenxingKa(int hh){
        arrayHHProp[PROP_shenxing] = hh;
		// Doubles the steps of the current move; in ZhuProp, wugui and wubu run after this and
		// overwrite run.
		yindong.run *= 2;
	}

    public void wuguiKa(){
        // In the round stored in WuguiRounds, neither the step count nor the remaining turns
        // change, so the effect starts in the next round.
        if (WuguiRounds != yindong.Rounds)
        {
            yindong.run = 1;
            arrayHHProp[PROP_wugui]--;
        }
	}

    public void wubuKa(int hh){
        arrayHHProp[PROP_wubu] = hh;
        yindong.run = 5 ;
	}
    public void zhangjiaKa(int hh){
        arrayHHProp[PROP_zhangjia] = hh;
        if( hh < 6 ){
            yindong.isDoubleMoney = true ;
        }
	}

    public void zhuanxiangKa(int hh){
        arrayHHProp[PROP_zhuanxiang] = hh;
        lastFx = -1;
	}

}
