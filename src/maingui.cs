/*
 * Sends left-mouse presses and releases to on-screen buttons each frame. On a press or release it
 * raycasts once from battleCamera into the static hit field, then messages SimpleButton objects
 * and calls the TinyGButton handlers. The fields are static so other scripts can read them, and
 * Update does nothing while Main.main is null.
 */
using UnityEngine;

public class MainGUI : MonoBehaviour
{
     public static bool bUIClicked;
     public static RaycastHit hit;
     public static GameObject blackCover; // for gui query
     public static Camera battleCamera;
     
     void Start()
     {
        battleCamera = GameObject.Find("battleCamera").GetComponent<Camera>();
        blackCover = (GameObject)Instantiate(Resources.Load("Prefabs/blackCover"));
        blackCover.transform.localScale = new Vector3(GameInfo.aspect * 300, 1, 200);
        blackCover.active = false;
     }

     // Update is called once per frame
     void Update()
     {
        if (Main.main == null) return;
        
        SendUIMessages();
     }

     void SendUIMessages() // UI clicked Events
     {
          if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
          {
              Ray ray = battleCamera.ScreenPointToRay(Input.mousePosition);
              // The bool result is ignored; hit is simply overwritten each click, with a reach of
              // up to 100 units.
              Physics.Raycast(ray, out hit, 100); // get ray
              
              // Both are called, and each checks its own button state, so only the one matching
              // this frame's event acts.
              SendMouseDownMsg();
              SendMouseUpMsg();
          }
     }
     
     void SendMouseDownMsg()
     {
          if (Input.GetMouseButtonDown(0))
          {
              // This is reset on each press. Because it is public static, a SimpleButton receiver
              // can set it to true to stop the TinyGButton dispatch below.
              bUIClicked = false;
              foreach (GameObject mButton in GameObject.FindGameObjectsWithTag("SimpleButton"))
              {
                  mButton.SendMessage("DoMouseDown");
              }
              
              if (bUIClicked) return;
              
              foreach (GameObject button in GameObject.FindGameObjectsWithTag("TinyGButton"))
              {
                   // The first TinyGButton that returns a positive value claims the click, and the
                   // remaining ones are skipped.
                   if(button.GetComponent<TinyGButton>().DoMouseDown() > 0)
                   {
                        bUIClicked = true;
                        break;
                   }
              }
          }
     }
     
     void SendMouseUpMsg()
     {
          if (Input.GetMouseButtonUp(0))
          {
              if (Main.main == null)return; // victory destroies main 
              
              foreach (GameObject mButton in GameObject.FindGameObjectsWithTag("SimpleButton"))
              {
                  mButton.SendMessage("DoMouseUp");
              }
           
              foreach (GameObject mButton in GameObject.FindGameObjectsWithTag("TinyGButton"))
              {
                  mButton.GetComponent<TinyGButton>().DoMouseUp();
              }
          }
     }
}
