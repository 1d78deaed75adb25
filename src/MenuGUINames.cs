/*
 * Holds string constants grouped by menu: the left menu and its buttons, the gadget menu with a
 * first, ten numbered and a last test entry, and the share menu with its photo and Facebook
 * entries. Being const, each value is compiled into the code that references it.
 */
using UnityEngine;

public class MenuGUINames
{
	public const string MenuLeft = "menuLeft";

	public const string ButtonSettings = "settings-gui";

	public const string ButtonCredits = "credits-gui";

	public const string ButtonExit = "exit-gui";

	public const string ButtonPlay = "play-gui";

	public const string ButtonShare = "share-gui";

	public const string ButtonGadgets = "gadgets-gui";

	public const string ButtonStats = "stats-gui";

	public const string MenuGadget = "menuGadget";

	public const string GadgetTestFirst = "gadget-test-first";

	public const string GadgetTest1 = "gadget-test-1";

	public const string GadgetTest2 = "gadget-test-2";

	public const string GadgetTest3 = "gadget-test-3";

	public const string GadgetTest4 = "gadget-test-4";

	public const string GadgetTest5 = "gadget-test-5";

	public const string GadgetTest6 = "gadget-test-6";

	public const string GadgetTest7 = "gadget-test-7";

	public const string GadgetTest8 = "gadget-test-8";

	public const string GadgetTest9 = "gadget-test-9";

	public const string GadgetTest10 = "gadget-test-10";

	public const string GadgetTestLast = "gadget-test-last";

	public const string MenuShare = "menuShare";

	public const string SharePhoto = "share-photo";

	public const string ShareFacebook = "share-fb";
}
