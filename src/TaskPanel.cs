/*
 * Shows a kill-task offer. CreateNewTask refuses to spawn a panel while a panel or its follow-up
 * display exists. Init stores the task, and StartTask retries every 10 s until the game is in
 * Fight state, then writes the kill count and reward as digit sprites and loops the target
 * insect's frames. After a 3 s delay the panel grows and moves into view and accepts a click,
 * which shrinks it away; Die then spawns the taskShow display, stretched by the screen aspect,
 * with the same task values.
 */
using UnityEngine;

public class TaskPanel : MonoBehaviour {
    int kill;
    int type;
    int profession;
    bool bCanClick = false;
    int insectTexNO = 0;
    Material insectMat;
    public static void CreateNewTask( int nKill, int nType, int nProfession )
    {
        if (GameObject.Find("taskShow(Clone)") || GameObject.Find("taskPanel(Clone)"))
        {
            return;
        }
        GameObject taskPanel = Instantiate(Resources.Load("Prefabs/taskPanel")) as GameObject;
        taskPanel.GetComponent<TaskPanel>().Init( nKill, nType, nProfession );
    }
    public void Init( int nKill, int nType, int nProfession )
    {        
        kill = nKill;
        type = nType;
        profession = nProfession;
        StartTask();
    }
    void StartTask()
    {
        if (Main.main.gameState != Main.STATE.Fight)
        {
            Invoke("StartTask", 10.0f);
            return;
        }
        // The reward is kill × 5 × the insect's award: 12 kills at award 2 give 120, shown as
        // digits 1, 2 and 0.
        int nReward = kill * 5 * GameInfo.INSECTS_AWARDS[type, profession];

        // A one-digit kill count hides the tens sprite and moves the ones sprite 2 units left to
        // close the gap.
        if (kill > 9)
        {
            transform.Find("taskInsectNum0").renderer.material.mainTexture = Main.main.texturesManager.taskPanelNums[kill / 10];
        }
        else
        {
            transform.Find("taskInsectNum0").renderer.enabled = false;
            transform.Find("taskInsectNum1").localPosition -= new Vector3(2, 0, 0);
        }
        transform.Find("taskInsectNum1").renderer.material.mainTexture = Main.main.texturesManager.taskPanelNums[kill % 10];

        // Below 100 the hundreds sprite is hidden.
        if (nReward > 99)
        {           
            transform.Find("taskInsectNum2").renderer.material.mainTexture = Main.main.texturesManager.taskPanelNums[(nReward / 100) % 10];
        }
        else
        {
            transform.Find("taskInsectNum2").renderer.enabled = false;
        }
        transform.Find("taskInsectNum3").renderer.material.mainTexture = Main.main.texturesManager.taskPanelNums[(nReward / 10) % 10];
        transform.Find("taskInsectNum4").renderer.material.mainTexture = Main.main.texturesManager.taskPanelNums[nReward % 10];
        insectMat = transform.Find("taskInsectAnim").renderer.material;
        InvokeRepeating("TargetInsectAnim", 0f, 0.2f);
        ComeOut();
    }
    void TargetInsectAnim()
    {
        insectMat.mainTexture = Main.main.texturesManager.insectsTexs[type, profession, insectTexNO];
        insectTexNO++;
        // The z component holds this insect's frame count.
        if (insectTexNO >= Main.main.texturesManager.insectTexVec4[type*Main.INSECTS_PROFESSIONS_NUM+profession].z)
        {
            insectTexNO = 0;
        }
    }
    void ComeOut()
    {
        // The 3 s delay keeps clicks ignored until CanClick runs when the grow finishes.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.5f, 1.0f, 1.5f), "time", 1.0f, "delay", 3.0f, "oncomplete", "CanClick"));
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 14 + 14, 0), "time", 1.0f, "delay", 3.0f));
    }
    void Disappear()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0f, 1.0f, 0f), "time", 1.0f, "oncomplete", "Die"));
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(106, 1f, 76f), "time", 1.0f));
    }

    void Update()
    {
        if (bCanClick && Input.GetMouseButtonDown(0))
        {
            bCanClick = false;
            // Marks the press as a UI click, so Spider.CheckCanClick does not fire a shot from it.
            MainGUI.bUIClicked = true;
            Disappear();
        }
    }
    void CanClick()
    {
        bCanClick = true;
    }
    void Die()
    {
        // Stops the insect animation loop and any pending StartTask retry before the panel is
        // destroyed.
        CancelInvoke();
        GameObject taskShow = (GameObject)Instantiate(Resources.Load("Prefabs/taskShow"));
        foreach (Transform t in taskShow.transform.GetComponentsInChildren(typeof(Transform)))
        {
            // Stretches each child's x position by the screen aspect.
            t.localPosition = new Vector3(t.localPosition.x * GameInfo.aspect, t.localPosition.y, t.localPosition.z);
        }
        taskShow.GetComponent<TaskShow>().Init(kill, type, profession);
        Destroy(gameObject);
    }
}
