/*
 * Maps a choice of 0, 1 or 2 to one CmBillingAndroid.DoBilling call with its own code and names;
 * any other value starts nothing.
 */
using UnityEngine;
//计费:0 道具礼包, 1 三次强占机会, 2 激活正版
public class yykaddpropTip : MonoBehaviour {
	public static yykaddpropTip ts;

	void Start () {
		ts = this;
	}

	public void bringTipProp(int i)
	{
		switch(i)
		{
		case 0:
			CmBillingAndroid.Instance.DoBilling("02",1,"GameMenu","oneCheckActivate");
			break;
		case 1:
			CmBillingAndroid.Instance.DoBilling("03",1,"GameMenu","twoCheckActivate");
			break;
		case 2:
			CmBillingAndroid.Instance.DoBilling("01",1,"JuqingManager","CheckActivate");
			break;
		}
	}
}
