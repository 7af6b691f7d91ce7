using UnityEngine;

/// <summary>
/// The main menu's animated art: the stone board behind the buttons (sheet MainMenu) and the cat
/// (sheet MainMenuAnim). MenuManager updates it every frame; when the intro has played, every
/// animation once, it calls endOfAnimation, once.
/// </summary>
public class MenuGUIManager
{
    public delegate void EndOfAnimation();

    public MenuGUIManager.EndOfAnimation endOfAnimation;

    private readonly MenuGUIAnimatedObject mBoard = new MenuGUIAnimatedObject("menu_board", new Vector2(527.0f, 90.0f), "Drop");
    private readonly MenuGUIAnimatedObject mCatMouth = new MenuGUIAnimatedObject("menu_cat_mouth", new Vector2(150.0f, 430.0f), "Blink", "Open");

    public void Update()
    {
        mBoard.Update();
        mCatMouth.Update();
        if (endOfAnimation != null && mBoard.IsIdle && mCatMouth.IsIdle)
        {
            EndOfAnimation end = endOfAnimation;
            endOfAnimation = null;
            end();
        }
    }

    public MenuGUIAnimatedObject GetCatMouthAnimation()
    {
        return mCatMouth;
    }
}
