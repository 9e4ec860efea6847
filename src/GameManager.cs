/*
 * Scene singleton counting saved minions; setting MinionSaved redraws the saved/needed text and
 * shows the win objects once the target is met.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public Text savesCount;
    public int needToSave;
    public GameObject youWin;
    public GameObject restart;

    int minionSaved;

    public static int MinionSaved
    {
        get
        {
            return Instance.minionSaved;
        }
        set
        {
            Instance.minionSaved = value;
            Instance.savesCount.text = Instance.minionSaved.ToString() + "/" + Instance.needToSave.ToString();
            // Checked on every set, so with needToSave 0 the win shows from Awake, and each save
            // past the target calls GameWin again.
            if (MinionSaved >= Instance.needToSave)
            {
                Instance.GameWin();
            }
        }
    }

    void Awake()
    {
        Instance = this;
        MinionSaved = 0;
    }

    void GameWin()
    {
        youWin.SetActive(true);
        restart.SetActive(true);
        Debug.Log("You win");
    }
}
