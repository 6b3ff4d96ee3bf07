/*
 * Turns quick swipes into car stunts. A beginning touch records its finger id, start position and
 * start time in a Toucher. When that touch ends within 0.5 s after moving more than 50 pixels on
 * either axis, the larger axis and its sign pick the stunt: up 0, down 1, left 2, right 3. Each
 * recognised swipe also calls CloseTutorial. The entry is removed when its touch ends, whether or
 * not it made a swipe.
 */
using UnityEngine;

public class TouchPlanel : MonoBehaviour
{

    private Vector2 lastPoint;

    /// <summary>
    /// Touches in progress; the RemoveAll on a new touch keeps at most one entry per finger id.
    /// </summary>
    private System.Collections.Generic.List<Toucher> touchers = new System.Collections.Generic.List<Toucher>();

    private void CloseTutorial()
    {
        // Closes the panel only while tip 1 is showing; other tips stay open.
        if (InGame.single.ui.isInTutorial)
        {
            if (InGame.single.ui.nowTip == 1)
            {
                InGame.single.ui.ClosePanel();
            }
        }
    }


    void Update()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    Toucher toucher = new Toucher();
                    toucher.touchId = Input.touches[i].fingerId;
                    toucher.startPosition = Input.touches[i].position;
                    toucher.startTime = Time.time;
                    // An entry left by a cancelled touch of this finger is dropped first.
                    touchers.RemoveAll(t => t.touchId == toucher.touchId);
                    touchers.Add(toucher);
                }

                if (Input.touches[i].phase == TouchPhase.Ended)
                {

                    for (int j = 0; j < touchers.Count; j++)
                    {
                        if (touchers[j].touchId == Input.touches[i].fingerId)
                        {
                            // For example, a touch begun at 3.0 s and ended at 3.4 s (0.4 s)
                            // qualifies.
                            if (Time.time - touchers[j].startTime < 0.5f)
                            {
                                Vector2 dis = Input.touches[i].position - touchers[j].startPosition;
                                var xdis = Mathf.Abs(dis.x);
                                var ydis = Mathf.Abs(dis.y);

                                // For example, a swipe of (30, -80): ydis 80 is over 50 and larger
                                // than xdis, and y is negative, so stunt 1 starts. Touch y grows
                                // upward on screen.
                                if (xdis > 50 || ydis > 50)
                                {
                                    // A tie, such as (60, 60), goes to the horizontal branch and
                                    // counts as right.
                                    if (ydis > xdis)
                                    {
                                        if (dis.y > 0)
                                        {
                                            Debug.Log("Up");
                                            //触摸上滑动作  
                                            InGame.single.GetCarInput().GetStuntCtrl().StartStunt(0);
                                            CloseTutorial();
                                        }

                                        if (dis.y < 0)
                                        {
                                            Debug.Log("Down");
                                            //触摸下滑动作  
                                            InGame.single.GetCarInput().GetStuntCtrl().StartStunt(1);
                                            CloseTutorial();
                                        }
                                    }
                                    else
                                    {
                                        if (dis.x > 0)
                                        {
                                            Debug.Log("Right");
                                            //触摸右移动作  
                                            InGame.single.GetCarInput().GetStuntCtrl().StartStunt(3);
                                            CloseTutorial();
                                        }

                                        if (dis.x < 0)
                                        {
                                            //触摸左移动作  
                                            InGame.single.GetCarInput().GetStuntCtrl().StartStunt(2);
                                            CloseTutorial();
                                            Debug.Log("left");
                                        }
                                    }
                                }
                                else
                                {
                                    Debug.Log("TooShort");
                                }

                            }
                            else
                            {
                                Debug.Log("TooSlow");
                            }
                            // There is only one entry per finger, so removing it inside the loop
                            // skips no other match.
                            touchers.Remove(touchers[j]);
                        }
                    }


                }
            }
        }
    }
}

/// <summary>
/// Start of a touch: its fingerId, screen position and Time.time when it began.
/// </summary>
public class Toucher
{
    public int touchId;

    public Vector2 startPosition;

    public float startTime;
}
