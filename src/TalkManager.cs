/*
 * Runs the quiz for the current player: RandomTiMu loads a random question and shows its panel,
 * and each answer button reports its name. TalkSelectChange compares that name's position among A
 * to D with the question's correct index. A right answer pays 2000, or 4000 when isShangjin is on,
 * from Bank_Money and grants one random prop; either way isShangjin is cleared and a result panel
 * showing the question's note opens. Closing that panel through Tiaochu sets yindong.isOver.
 */
using UnityEngine;

public class TalkManager : MonoBehaviour {
    public QuestionPanelControl question;
public static TalkManager instance;
	public UIButton[] Buttons;
    public UIScrollList SucessList;
    public UIScrollList FaildList;
    public GameObject ExecTextItem;
    public SpriteText Text;
    public SpriteText faildText;
    public SpriteText[] SelectTexts;
    [HideInInspector]
    public int RightIndex;

	[HideInInspector]
	public string[] SelectItem = { "A","B","C","D"};

	[HideInInspector]
	public bool TalkSuccess = false;
    public UIButton[] isButton;
    public UIButton QuestionButtion;

    public UIPanel mgr;
    public UIPanel duiPanel;
    public UIPanel cuoPanel;

    private int RandomIndex ;

    private GameJsonData currentData;
    public bool isSan = false;

    void Awake()
    {
        // Exposes this component as TalkManager.instance; any later instance's Awake replaces it.
        instance = this;
    }
    void Start()
    {
        // Both sets of buttons dispatch by GameObject name, so answer buttons must be named A, B,
        // C and D and the close buttons duiButton and cuoButton.
        foreach (UIButton btn in Buttons)
        {
            btn.SetValueChangedDelegate(TalkSelectChange);
            
        }

        foreach (UIButton bn in isButton) {
            bn.SetValueChangedDelegate(Tiaochu);
        }


    }

    void Update()
    {
    }

/// <summary>
/// 随机获得一个问题
/// </summary>
/// <param name="mgr"></param>
    public void RandomTiMu( UIPanel mgr ){

        // Dismiss and BringIn act on the panel passed in, not on the mgr field that
        // TalkSelectChange dismisses later.
        TalkSuccess = false;
        RandomIndex = Random.Range(0, question.getCount());
        currentData = question.initData(RandomIndex);

        RightIndex = currentData.selected;

        mgr.Dismiss();

        mgr.BringIn();


        
    }

	private void TalkSelectChange(IUIObject obj)
    {
		for (int i = 0; i < SelectItem.Length; i++) { 
			if (SelectItem[i].Equals(obj.name))
			{
				if (RightIndex == i) {

                    SucessList.ClearList(true);

                    GameObject tmp = (GameObject)Instantiate(ExecTextItem, Vector3.zero, Quaternion.identity);
                    UIListItem sj = tmp.GetComponent<UIListItem>();
                    SpriteText mnsj = sj.GetComponentInChildren<SpriteText>();
                    mnsj.Text = currentData.Note;
                    // The reward is chosen here, before isShangjin is cleared below.
                    int jian = !yindong.role[yindong.indexPlayer].isShangjin ? 2000 : 4000;
                    SucessList.AddItem( sj );
                    TalkSuccess = true;

     

                    mgr.Dismiss();

                    duiPanel.BringIn();
					
                    yindong.role[yindong.indexPlayer].sjAddProp();
                    yindong.role[yindong.indexPlayer].jiaqian(jian);
                    Role.Bank_Money -= jian;
                    yindong.role[yindong.indexPlayer].isShangjin = false;

                } else {

                    // Shows the letter of the correct answer, taken from the question's own index.
                    faildText.Text = SelectItem[currentData.selected];
					
					FaildList.ClearList(true);


                    GameObject tmp = (GameObject)Instantiate(ExecTextItem, Vector3.zero, Quaternion.identity);
                    UIListItem sj = tmp.GetComponent<UIListItem>();
                    SpriteText mnsj = sj.GetComponentInChildren<SpriteText>();
                    mnsj.Text = currentData.Note;

                    FaildList.AddItem(sj);

        

                    mgr.Dismiss();
		
					cuoPanel.BringIn();

                    yindong.role[yindong.indexPlayer].isShangjin = false;
                }
				break;
			}
		}
	}
	
	private void SanMiao(){
        isSan = true ;
    }

    private void Tiaochu(IUIObject obj) {
        switch (obj.name) {
            case "duiButton":
                // Either close button ends the quiz turn the same way and only differs in which
                // result panel it dismisses.
                yindong.isOver = true;
                isSan = false;
                duiPanel.Dismiss();
                break;
            case "cuoButton":
                yindong.isOver = true;
                isSan = false;
                cuoPanel.Dismiss();
                break;
        }
    }
}
