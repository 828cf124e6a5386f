using UnityEngine;



/// <summary>
/// Shared layout values. The setters in DynamicButtonResize overwrite SCREEN_*, SAFE_AREA_WIDTH,
/// the X gaps and the button widths, so the initial values here hold only until those setters run.
/// </summary>
public static class CustomButton_Data {
	//-----------RESIZE DYNAMIC---------
	public static float GAPX_AS_PERCENTAGE = 10f;

	public static float SCREEN_WIDTH;
	public static float SCREEN_HEIGHT;

	public static float OUTOFSAFEWIDTHAREA = 50;
	public static float INPUT_BUTTON_GAP_Y;

	public static int INPUT_MAXCOLUMN_IN_ROW = 12;
	public static int MAXCOLUMN_IN_ROW = 8;//Max Buttons the keyboard can accommodate in one row

	public static float KEY_BUTTON_GAP_X = 20f; //globe button gap between the 2 buttons
	public static float INPUT_BUTTON_GAP_X = 7.0f;						//set it according to requirement
	public static float KEY_BUTTON_GAP_Y = 100f; //globe button gap between the 2 buttons

	public static float keybordKeyWidth = 80f;
	public static float keybordKeyHeight = 109f;
	public static float inputBtnWidth;

	public static float keybordStartPosY = 140f;
	public static float inputStartPosY = 100f;
	public static int MAX_KEYBOARD_LENGTH = 16;

	public static float inputBoxStartY = 30f;
	public static float SAFE_AREA_WIDTH = 780f;

	public static string KEYBOARD_BUTTON_TEXTURE = "keyboardbutton";
	public static string INPUT_BUTTON_TEXTURE = "CustomButon";
}



public class DynamicButtonResize
{
	//resize the button size dynamically
	public DynamicButtonResize ()
	{
	}

	/// <summary>
	/// v is code for calc button gap done at 07/01/2021
	/// v1 calc button gap done at 14/01/2021	
	/// </summary>
	public void setKeyBtnwidth ()
	{
		Debug.Log ("first------------width:" + Screen.width);
		float dynamicWidth = 0;
		CustomButton_Data.SCREEN_WIDTH = Screen.width;
		CustomButton_Data.SCREEN_HEIGHT = Screen.height;
		// OUTOFSAFEWIDTHAREA is a percentage of the screen width. At 50 on a 1080 px screen,
		// SAFE_AREA_WIDTH becomes 540.
		CustomButton_Data.SAFE_AREA_WIDTH = CustomButton_Data.OUTOFSAFEWIDTHAREA * CustomButton_Data.SCREEN_WIDTH / 100.0f;
		//Calculate Button Gap
		//Button gap should be 10% of button width
	
			Debug.Log ("first------------safearea:"+ CustomButton_Data.SAFE_AREA_WIDTH);

		// The remaining width is split into MAXCOLUMN_IN_ROW slots. The gap is GAPX_AS_PERCENTAGE
		// of each slot and the key gets the rest. For 1080 px: slot 67.5, gap 6.75, key width
		// 60.75.
		dynamicWidth = (Screen.width - CustomButton_Data.SAFE_AREA_WIDTH) / CustomButton_Data.MAXCOLUMN_IN_ROW;
		CustomButton_Data.KEY_BUTTON_GAP_X = dynamicWidth * CustomButton_Data.GAPX_AS_PERCENTAGE / 100.0f;
		CustomButton_Data.keybordKeyWidth = dynamicWidth - CustomButton_Data.KEY_BUTTON_GAP_X;
	}

	public void setInputBtnwidth ()
	{
		float dynamicWidth = 0;

		CustomButton_Data.SCREEN_WIDTH = Screen.width;
		CustomButton_Data.SCREEN_HEIGHT = Screen.height;
		CustomButton_Data.SAFE_AREA_WIDTH = CustomButton_Data.OUTOFSAFEWIDTHAREA * CustomButton_Data.SCREEN_WIDTH / 100.0f;
	
		//Calculate Button Gap
		//Button gap should be 10% of button width
		dynamicWidth = (Screen.width - CustomButton_Data.SAFE_AREA_WIDTH) / CustomButton_Data.INPUT_MAXCOLUMN_IN_ROW;
		// Same split over INPUT_MAXCOLUMN_IN_ROW columns. For 1080 px: slot 540 / 12 = 45, gap
		// 4.5, button width 40.5.
		CustomButton_Data.INPUT_BUTTON_GAP_X = dynamicWidth * CustomButton_Data.GAPX_AS_PERCENTAGE / 100.0f;
		CustomButton_Data.inputBtnWidth = dynamicWidth - CustomButton_Data.INPUT_BUTTON_GAP_X;
	}

}
