using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stack of open screens under the UI root. panels holds one prefab per GameState, in
/// GameState order.
/// </summary>
public class GameNavigationController : MonoBehaviour {
    public enum GameState {
        MainMenu, Cooking, Pouring1, IcingScene, Decoration, Store, UnlockAll, TryLaterPopUp
    };

    public static GameNavigationController Instance;
    public BasePanel[] panels;
    Stack<KeyValuePair<GameState, GameObject>> openPanels = new Stack<KeyValuePair<GameState, GameObject>>();

    void Awake() {
        Instance = this;
    }

    void Start() {
        PushPanel(GameState.MainMenu);
    }

    /// <summary>
    /// Opens a copy of the state's prefab on top of the others.
    /// </summary>
    public void PushPanel(GameState state) {
        GameObject panel = NGUITools.AddChild(gameObject, panels[(int)state].gameObject);
        panel.SetActive(true);
        openPanels.Push(new KeyValuePair<GameState, GameObject>(state, panel));
    }

    public void PopMenu() {
        Destroy(openPanels.Pop().Value);
    }

    public void PopMenuToState(GameState state) {
        while (openPanels.Peek().Key != state) {
            PopMenu();
        }
    }
}
