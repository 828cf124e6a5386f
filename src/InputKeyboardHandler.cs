/*
 * Builds a word puzzle from one answer string, with input boxes for the answer and a shuffled
 * letter keyboard, and runs play on them. createInputAndKeyboard clears the previous puzzle.
 * setUp_string splits the answer into rows and makes keyboard letters from it plus random filler.
 * createButtonInRow and arrangeRow then lay both out as rows of PrefabClass buttons. A key and the
 * box it fills point at each other through connectedClass, while marks records per box '.' when
 * free or the letter placed; taps, reveal, remove and restore methods edit these together. After
 * each change updateInputBox grades the boxes, and on a full correct answer raises OnPuzzleSolve
 * once and asks MainGui to rebuild the screen two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds one puzzle at a time; each createInputAndKeyboard call discards the previous boxes, keys
/// and lists before building new ones.
/// </summary>
public class InputKeyboardHandler : Persistent<InputKeyboardHandler>
{

    /// <summary>
    /// Width of one button in layout units, combined with the gap values to space and offset every
    /// row; initialize sets it to 55 again.
    /// </summary>
    float btnwidth = 55;
    public delegate void InputSolutionHandler();

    /// <summary>
    /// Raised from updateInputBox the first time the boxes hold the full correct answer after a
    /// puzzle is built; the state flag stops repeats.
    /// </summary>
    public event InputSolutionHandler OnPuzzleSolve;
    /// <summary>
    /// The null check means nothing is invoked when no handler is attached, since invoking a null
    /// event would throw.
    /// </summary>
    public void puzzleSolved()
    {
        if (OnPuzzleSolve != null)
        {
            OnPuzzleSolve.Invoke();
        }
    }

    //******************Required***********************
    private GameObject top, bottom, center;
    // string containing words whose length eqauls number of   inputboxes
    private string fullword;

    /// <summary>
    /// Next number given to an input box in arrangeRow; it is reset only in setUp_string and
    /// clearcanvas, so numbering runs across all rows and a box's number equals its index in
    /// inputGo and in marks.
    /// </summary>
    int count;
    public int currentword;

    /// <summary>
    /// A '_' leaves that box to the player and any other character prefills it; setUp_string strips
    /// spaces and '#' so positions line up with boxes, and inputbox_datainit empties it after use.
    /// </summary>
    public string xmldefault_reveal = "tdddd_isis";// string to fill inputbox when filling

    /// <summary>
    /// Box index that a key tap fills, taken from cursorposition; 999 when marks has no free entry.
    /// </summary>
    int cursor;
    // prefabs as list
    PrefabClass cursorclassref;


    float startX;

    GameObject keyboard;
    GameObject IpContainer;


    //copy of original string
    string realword;

    string[] strArr;
    string[] strArr2;

    int len;


    string words = string.Empty; // word typed by xml creator
    /// <summary>
    /// Rows of the answer as displayed, with spaces kept between words; each row becomes one line
    /// of boxes, and the row count picks the vertical start in createInputAndKeyboard.
    /// </summary>
    public List<string> list1;           // list of words from xml file
    public List<string> xmlwords = new List<string>();           // (A_word[0]) word adding time from xml
    /// <summary>
    /// Keyboard rows built by createkeyBoard, each a consecutive slice of the shuffled fullword.
    /// </summary>
    public List<string> randomcharlist;

    /// <summary>
    /// Answer boxes in reading order: index i matches marks[i], the box's number, and letter i of
    /// realword.
    /// </summary>
    public List<PrefabClass> inputGo;//list of prefabs input
    /// <summary>
    /// Keys in row order; a key placed in a box points to it through connectedClass and the box
    /// points back.
    /// </summary>
    public List<PrefabClass> keyboardGO; // list of prefabs keyboard
    public List<PrefabClass> ipWrapper;


    /// <summary>
    /// One entry per box, '.' when free, otherwise the letter placed there. setUp_string sizes it
    /// to 30, so the answer can have at most 30 letters; entries past the last box stay '.'.
    /// </summary>
    public string[] marks;
    public List<string> keyboardchar;

    public string tempstring = string.Empty;
    GameObject revealbutn, removebtn, arrac;

    private string textureName = string.Empty;

    /// <summary>
    /// True once the completion sequence in updateInputBox has run; createInputAndKeyboard sets it
    /// back to false.
    /// </summary>
    public bool state;

    /// <summary>
    /// Indices as used in this class: 0 open box, 1 boxes after a full but wrong answer, 2 solved
    /// boxes, 3 and 4 key backgrounds (4 also on a box emptied by a tap and on a placed key), 5
    /// locked or revealed boxes.
    /// </summary>
    public Sprite[] inputSprites;
    /// <summary>
    /// Fetches the keyboard panel and the input-box container; both must be set before any buttons
    /// are parented to them.
    /// </summary>
    public void initialize(GameObject Keyboard_panel)
    {
        keyboard = Keyboard_panel;
        IpContainer = Persistent<GameObjects>.Instance.inputBox;
        btnwidth = 55;
    }

    // fills the input datafrom a default string and changes character display color
    #region PreFilled Input
    public void inputbox_datainit()
    {
        // Needs xmldefault_reveal already cleaned by setUp_string and at least one character long
        // per box. Example: answer "AB CD" with reveal "A_ _D" becomes "A__D", so boxes 0 and 3
        // get their own letters and boxes 1 and 2 stay open.
        for (int i = 0; i < inputGo.Count; i++)
        {
            if (xmldefault_reveal[i].Equals('_') == false)
            {
                if (inputGo[i] != null)
                {
                    // Turning off the PrefabClass component makes the tap handler in prefabcreator
                    // skip this box, so the player cannot remove a prefilled letter.
                    inputGo[i].enabled = false;
                    marks[i] = inputGo[i].nativecharacter;
                    inputGo[i].showText();
                }
            }
            // Locks and recolours the prefilled boxes; the marks set above keep cursorposition and
            // findFreePosition from treating them as free.
            ChangeColorOfIp(xmldefault_reveal);
        }

        // Emptied here, so a new reveal string must be assigned before the next puzzle is built
        // and prefilled.
        xmldefault_reveal = string.Empty;
    }

    public void RestoreUserData(string _strDataToRestore)
    {
        // Same pattern as inputbox_datainit for saved progress: each non-'_' character locks the
        // box at that index with its own letter, and the string needs one character per box.
        for (int i = 0; i < inputGo.Count; i++)
        {
            if (_strDataToRestore[i].Equals('_') == false)
            {
                inputGo[i].inActivate();
                marks[i] = inputGo[i].nativecharacter;
                inputGo[i].showText();
            }
            ChangeColorOfIp(_strDataToRestore);
        }
    }


    /// <summary>
    /// Single-box form of RestoreUserData: locks the box with its correct letter and records it in
    /// marks, so it is no longer counted free.
    /// </summary>
    public void RestoreUserDataOfIndex(int iIndex)
    {
        int colorIndex = 5; // int color code 

        inputGo[iIndex].inActivate();
        inputGo[iIndex].changeTextColor(Color.black);
        marks[iIndex] = inputGo[iIndex].nativecharacter;
        inputGo[iIndex].showText();

        inputGo[iIndex].GetComponent<Image>().sprite = inputSprites[colorIndex]; // sets green background to the inputbox
        inputGo[iIndex].GetComponent<Button>().interactable = false;// locks the input box
    }

    /// <summary>
    /// Only indices holding a character other than '_' change, and the string must not be longer
    /// than inputGo. These boxes become non-interactable, so updateInputBox leaves their sprite
    /// alone later.
    /// </summary>
    public void ChangeColorOfIp(string str_xmlRevealData)
    {
        int colorIndex = 5; // int color code 

        for (int j = 0; j < str_xmlRevealData.Length; j++)
        {
            if (str_xmlRevealData[j].Equals('_') == false)
            {
                inputGo[j].changeTextColor(Color.black);
                inputGo[j].GetComponent<Image>().sprite = inputSprites[colorIndex]; // sets green background to the inputbox
                inputGo[j].GetComponent<Button>().interactable = false;// locks the input box
            }
        }
    }

    /// <summary>
    /// Used after a reveal; besides locking and recolouring, it passes the box's own letter to
    /// setreferencedtextChar.
    /// </summary>
    public void ChangeColorOfIpToReveal(int _iRevealedIndex)
    {
        int colorIndex = 5; // int color code 

        inputGo[_iRevealedIndex].changeTextColor(Color.black);
        inputGo[_iRevealedIndex].GetComponent<Image>().sprite = inputSprites[colorIndex]; // sets green background to the inputbox
        inputGo[_iRevealedIndex].GetComponent<Button>().interactable = false;// locks the input box
        inputGo[_iRevealedIndex].setreferencedtextChar(inputGo[_iRevealedIndex].nativecharacter);

    }

    /// <summary>
    /// Every box gets the open sprite while staying locked against taps.
    /// </summary>
    public void ChangeColorOfIpToNormal(string str_xmlRevealData)
    {
        // The argument is overwritten, so the loop always runs over the answer's letters, one per
        // box.
        str_xmlRevealData = realword;
        int colorIndex = 0;

        for (int j = 0; j < str_xmlRevealData.Length; j++)
        {
            inputGo[j].changeTextColor(Color.black);
            inputGo[j].GetComponent<Image>().sprite = inputSprites[colorIndex];
            inputGo[j].GetComponent<Button>().interactable = false;// locks the input box
        }
    }
    #endregion
    //********************************************************//
    //***********************level victory*********************************//
    // solves the level
    public void FillInputBoxWithSolution()
    {
        // Shows each box's text in black and gives every box the solved sprite; marks and key
        // links are not changed here.
        for (int i = 0; i < inputGo.Count; i++)
        {
            inputGo[i].showText();
            inputGo[i].changeTextColor(Color.black);
        }
        ShowCorrectColor();
    }

    public void ShowCorrectColor()
    {
        for (int i = 0; i < inputGo.Count; i++)
        {
            // Index 2 is the same sprite that solveQuiz and PlayAnimationOfIpBox use for solved
            // boxes.
            inputGo[i].GetComponentInChildren<Image>().sprite = inputSprites[2];
        }
    }
    private void setUpSprite()
    {
    }
    //************************************************//




    #region Keyboard Generation And puzzle Init


    public void createInputAndKeyboard(string s)
    {
        // Order matters: initialize fetches the panels, clearcanvas destroys the old buttons, and
        // setUp_string builds the row and key strings that the code below reads.
        initialize(Persistent<GameObjects>.Instance.KeyBoard_panel);
        clearcanvas();
        setUp_string(s);
        state = false;



        // Without a keyboard panel no buttons are made, though the strings from setUp_string are
        // already set.
        if (keyboard == null) { return; }

        keyboard.SetActive(true);

        // prefabcreator reads textureName to pick the box prefab; it is switched to the key
        // texture before the keyboard is built.
        textureName = CustomButton_Data.INPUT_BUTTON_TEXTURE;

        // Vertical start for the box rows. createButtonInRow subtracts the row gap before placing
        // each row, so with two rows the first sits at 100 minus INPUT_BUTTON_GAP_Y.
        float multiply_y = 0f;
        if (list1.Count == 2)
        {
            multiply_y = 100f;
        }
        else if (list1.Count == 3)
        {
            multiply_y = 120f;
        }
        else
        {
            multiply_y = 50f;
        }

        createButtonInRow(list1, inputGo, IpContainer, multiply_y, CustomButton_Data.INPUT_BUTTON_GAP_Y, CustomButton_Data.INPUT_BUTTON_GAP_X, true);

        textureName = CustomButton_Data.KEYBOARD_BUTTON_TEXTURE;
        createkeyBoard(keyboardGO, keyboard);//creates keyBoard

        // Needs at least one box; an answer with no letters leaves inputGo empty and this index
        // fails.
        cursorclassref = inputGo[0];
        currentword = 1;


        // Keys were deactivated by arrangeRow and come back through their PlayAnimationOfKeyBrd
        // coroutines; each also gets the "Launch" trigger here.
        for (int i = 0; i < keyboardGO.Count; i++)
        {
            keyboardGO[i].GetComponent<Animator>().SetTrigger("Launch");

        }

    }



    /// <summary>
    /// Lays out each string as one row. The parity of the row length picks the formula in getStartX
    /// and the flag passed to arrangeRow, which reads the startX field set here rather than its own
    /// start parameter.
    /// </summary>
    void createButtonInRow(List<string> fullWord_As_List, List<PrefabClass> containerList, GameObject parentas_Go, float startY, float gapY, float gapX, bool isInputBox)
    {
        int len = 0;
        for (int i = 0; i < fullWord_As_List.Count; i++)
        {
            // The gap is subtracted before placing, so row k (counting from 0) sits at startY -
            // (k+1)*gapY.
            startY -= gapY;
            len = fullWord_As_List[i].Length;

            if (len %2 == 0 )//Even
            {
                startX = getStartX(len, true, gapX);
                arrangeRow(fullWord_As_List[i], startX, startY, gapX, 0, containerList, isInputBox, parentas_Go);
            }

            if (len % 2 != 0) //odd
            {
                startX = getStartX(len, false, gapX);
                arrangeRow(fullWord_As_List[i], startX, startY, gapX, 1, containerList, isInputBox, parentas_Go);
            }
        }
    }

    /// <summary>
    /// Example for even len 4, gap 10, width 55: -(5 + (2*55 + 1*10)) = -125, so the row is centred
    /// on 0.
    /// </summary>
    float getStartX(int len, bool isEven, float gapx)
    {
        float startp = 0;
        if (isEven)
        {
            startp = 0 - ((gapx / 2) + ((len / 2 * btnwidth) + ((len / 2 - 1) * gapx)));
        }
        else//odd
        {
            // Odd example: len 5, gap 10, width 55 gives len/2 = 2 by integer division, so -(110 +
            // 20 + 22.5) = -152.5.
            startp = -1 * (((len / 2) * btnwidth) + ((len / 2) * gapx) + 22.5f);
        }
        return startp;
    }

    /// <summary>
    /// Creates one PrefabClass button per non-space character; a space creates nothing but still
    /// advances i, leaving a one-button gap between words in a row.
    /// </summary>
    void arrangeRow(string str, float statrt, float startY, float gapx, int flag, List<PrefabClass> containerlist, bool isInputBox, GameObject parentas_GO)
    {
        GameObject prefab = null;
        PrefabClass classref;
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] != ' ')
            {
                if (flag == 0)
                {
                    // This creation position is replaced below, when localPosition is set and
                    // Translate moves the button.
                    prefab = prefabcreator((startX + (i * btnwidth) + (gapx * i) + (btnwidth)), startY);
                }
                else if (flag == 1)
                {
                    prefab = prefabcreator((startX + ((i * btnwidth) + (i * gapx))), startY);
                }


                classref = prefab.AddComponent<PrefabClass>();
                classref.gettextref(prefab.GetComponentInChildren<Text>());
                classref.changetext(string.Empty);
                // nativecharacter is the letter this box needs or this key types; all matching in
                // this class compares these strings.
                classref.nativecharacter = str[i].ToString();
                classref.setnativetextchar(str[i].ToString());

                if (isInputBox == false)// keyboard
                {
                    prefab.GetComponentInChildren<Text>().text = str[i].ToString();
                    classref.setNormalBackground(inputSprites[3]);
                    classref.setReferenceInvisibleBackground(inputSprites[4]);
                }
                else// answer box
                {
                    classref.changeBackGroundSprite(inputSprites[0]);
                }

                classref.ChangeTextToCustomColor(new Color32(0, 0, 0, 255));
                classref.inputorkey = isInputBox;
                // Only boxes are numbered, so numbers run 0, 1, 2, ... over all rows in the order
                // boxes join inputGo.
                if (isInputBox) { classref.number = count; count++; }

                prefab.transform.parent = parentas_GO.transform;
                prefab.transform.localPosition = parentas_GO.transform.localScale;
                prefab.transform.Translate(0, 0, 0);
                // Final x offset is startX + i*(btnwidth + gapx) + 22.5. Example: an even row of 4
                // with gap 10 has startX -125, giving -102.5, -37.5, 27.5 and 92.5.
                prefab.transform.Translate(startX + (i * btnwidth) + (i * gapx) + 22.5f, startY, 0);

                containerlist.Add(classref);

                // Keys start hidden and reappear one by one, 0.1 s apart by their column index
                // within the row.
                if (prefab.GetComponent<PrefabClass>().inputorkey == false)
                {
                    prefab.SetActive(false);
                    StartCoroutine(PlayAnimationOfKeyBrd(prefab.GetComponent<PrefabClass>(), 0.0f + (i * 0.1f)));
                }

            }
        }


    }







    /// <summary>
    /// Rebuilds all per-puzzle lists and strings from the raw answer, where '#' forces a row break
    /// and spaces separate words.
    /// </summary>
    void setUp_string(string str_param)
    {
        count = 0;
        keyboardchar = new List<string>();

        keyboardGO = new List<PrefabClass>();
        inputGo = new List<PrefabClass>();
        list1 = new List<string>();
        randomcharlist = new List<string>();// list to  store creaeted randomstring

        // Every entry starts as '.', meaning free.
        marks = new string[30];

        // gets clean data and replaces the old ones
        xmldefault_reveal = String.Join(string.Empty, xmldefault_reveal.Split(' ', '#'));

        words = str_param.ToUpper();

        // realword keeps the letters only, e.g. "AB CD#EF" becomes "ABCDEF", one letter per input
        // box.
        tempstring = realword = fullword = String.Join(string.Empty, words.Split(' ', '#')); // copy all data to temporary string
        #region fills marks with "."
        for (int i = 0; i < marks.Length; i++)
        {
            marks[i] = ".";
        }
        #endregion

        // Example: with 16 keys and a 6-letter answer, fillerCount is 10 and the loop adds 11
        // letters; only the first 16 characters are copied below, so all answer letters reach the
        // keyboard when fillerCount is not negative.
        int fillerCount = (CustomButton_Data.MAX_KEYBOARD_LENGTH - tempstring.Length); // random character count


        for (int i = 0; i <= fillerCount; i++)
        {
            tempstring += RandomLetter.GetLetter(); // adding random character to the empty ones
        }

        for (int i = 0; i < CustomButton_Data.MAX_KEYBOARD_LENGTH; i++)
        {
            keyboardchar.Add(tempstring[i].ToString());
        }

        // Swaps each position with a random one at or after it (the integer Random.Range excludes
        // its upper bound), a Fisher–Yates shuffle of the keys.
        for (int i = 0; i < keyboardchar.Count; i++)
        {
            string temp = keyboardchar[i];
            int rnd = UnityEngine.Random.Range(i, keyboardchar.Count);

            keyboardchar[i] = keyboardchar[rnd];
            keyboardchar[rnd] = temp;
           
        }

        // From here fullword holds the shuffled key letters rather than the answer.
        fullword = String.Join(string.Empty, keyboardchar.ToArray());// list of keyboardcharacters

        // Each '#'-separated part except the last becomes its own row as written, even when longer
        // than INPUT_MAXCOLUMN_IN_ROW.
        strArr = words.Split('#');// split by #
        len = strArr.Length;
        for (int i = 0; i < len - 1; i++)
        {
            list1.Add(strArr[i]);// adds the words on new element of list<string>
        }

        string substr = strArr[len - 1];
        strArr2 = substr.Split(' ');// splits after space
        substr = strArr2[0];
        // Words of the last part are packed greedily. Example with a limit of 5 and "AB CD EFG":
        // "AB" plus "CD" needs 2+2+1 = 5, so "AB CD" is one row, while adding "EFG" would need 9,
        // so "EFG" starts the next row.
        for (int i = 1; i < strArr2.Length; i++)
        {
            // new word length = old word length + space + word count
            if (substr.Length + strArr2[i].Length + 1 <= CustomButton_Data.INPUT_MAXCOLUMN_IN_ROW)
            {
                substr = substr + " " + strArr2[i];
            }
            else
            {
                list1.Add(substr);
                substr = strArr2[i];
            }
        }

        // Adds the final row; an empty last part, as with an answer ending in '#', adds nothing.
        if (substr != string.Empty)
        {
            list1.Add(substr);
        }

    }
    /// <summary>
    /// Destroys all boxes and keys and nulls per-puzzle state, marks and realword included. Most
    /// other methods index these, so setUp_string must run again, through createInputAndKeyboard,
    /// before they are used.
    /// </summary>
    public void clearcanvas()
    {
        if (keyboardGO != null)
        {
            for (int i = 0; i < keyboardGO.Count; i++)
            {
                keyboardGO[i].destroyprefab();
            }
            keyboardGO.Clear();
            keyboardGO = null;
        }

        if (inputGo != null)
        {
            for (int i = 0; i < inputGo.Count; i++)
            {
                inputGo[i].destroyprefab();
            }
            inputGo.Clear();
            inputGo = null;
        }

        keyboardchar = null;

        if (list1 != null)
        {
            list1.Clear();
            list1 = null;
        }

        randomcharlist = null;

        tempstring = realword = words = null;
        strArr = null;
        strArr2 = null;

        marks = null;

        count = 0;

    }

    /// <summary>
    /// Removes only the keys; boxes, marks and strings stay as they are.
    /// </summary>
    public void ClearKeyboard()
    {
        if (keyboardGO != null)
        {
            for (int i = 0; i < keyboardGO.Count; i++)
            {
                keyboardGO[i].destroyprefab();
            }
            keyboardGO.Clear();
            keyboardGO = null;
        }
    }

    void revealBydefault(string xmlreveal)
    {
    }


    /// <summary>
    /// This creates keyboard on the canvas
    /// </summary>
    /// <param name="kbrdlist"></param>
    void createkeyBoard(List<PrefabClass> kbrdlist, GameObject parentas_Go)
    {

        // rows is the number of keyboard rows and columns is the number of keys per row. For
        // example, 20 keys with 10 columns gives 2 rows of 10. Any remainder keys are dropped.
        int rows = CustomButton_Data.MAX_KEYBOARD_LENGTH / CustomButton_Data.MAXCOLUMN_IN_ROW;
        int columns = CustomButton_Data.MAX_KEYBOARD_LENGTH / rows;//chars per row

        for (int i = 0; i < rows; i++)
        {
            // Row i is the slice of fullword starting at i*columns and columns long; fullword has
            // MAX_KEYBOARD_LENGTH characters, so every slice stays in range.
            randomcharlist.Add(fullword.Substring(i * columns, columns));
        }

        // isInputBox is false here, so keys get the keyboard background and the staggered show
        // animation.
        createButtonInRow(randomcharlist, keyboardGO, parentas_Go, CustomButton_Data.keybordStartPosY, CustomButton_Data.KEY_BUTTON_GAP_Y, CustomButton_Data.KEY_BUTTON_GAP_X, false);

    }


    #endregion




    /// <summary>
    /// Builds one character per answer letter, using a space for each box whose userchar is empty.
    /// </summary>
    string getinputboxAs_string()
    {
        string str = string.Empty;
        for (int i = 0; i < realword.Length; i++)
        {
            if (inputGo[i].userchar == string.Empty)
            {
                str = str + " ";
            }
            else
            {
                str = str + inputGo[i].userchar;
            }
        }
        return str;

    }

    /// <summary>
    /// Same as getinputboxAs_string, but one list entry per box.
    /// </summary>
    List<string> getInputBoxAsList()
    {
        List<string> str = new List<string>();
        for (int i = 0; i < realword.Length; i++)
        {
            if (inputGo[i].userchar == string.Empty)
            {
                str.Add(" ");
            }
            else
            {
                str.Add(inputGo[i].userchar);
            }
        }
        return str;


    }

    /// <summary>
    /// Clears wrong or empty boxes that a candidate key's letter fits and hides keys no such box
    /// needs. Candidates come from getwrongKeyboard. For each one, the first matching box is
    /// emptied and freed, both links are cut, and the key is shown; a candidate with no matching
    /// box is hidden.
    /// </summary>
    public bool removeOperation()
    {

        List<int> pos_in = getWrongInPositions();
        List<int> pos_kb = getwrongKeyboard();

        bool removalOperation = true;

        for (int j = 0; j < pos_kb.Count; j++)
        {
            for (int i = 0; i < pos_in.Count; i++)
            {
                if (keyboardGO[pos_kb[j]].nativecharacter == inputGo[pos_in[i]].nativecharacter)
                {
                    removalOperation = false;
                    keyboardGO[pos_kb[j]].changetovisible(); //keyboard

                    inputGo[pos_in[i]].changetext(string.Empty);// input
                    // The key that filled the box lets it go.
                    if (inputGo[pos_in[i]].connectedClass != null)
                    {
                        inputGo[pos_in[i]].connectedClass.connectedClass = null;
                    }
                    inputGo[pos_in[i]].connectedClass = null;

                    keyboardGO[pos_kb[j]].connectedClass = null;

                    marks[pos_in[i]] = ".";
                    // Dropping the matched pair keeps either from matching again; j is stepped
                    // back because the next key has shifted into index j.
                    pos_kb.RemoveAt(j);// removing to avoid double key on key setting earlier some white texts were showing up
                    pos_in.RemoveAt(i); j += -1;// for j++ 
                    break;
                }
            }

            // The flag is still true here only when no box matched this key.
            if (removalOperation)
            {
                keyboardGO[pos_kb[j]].setActiveFalse();
            }
            else
            {
                removalOperation = true;
            }




        }
        // The flag is set back to true after every match, so the result is true whenever the loop
        // finishes.
        return removalOperation;

    }

    // gets the position of wrong key inbetween the keyboardkeys.
    List<int> getwrongKeyboard()
    {
        // A key counts when it sits in no box, or in a box whose letter differs from its own.
        List<int> container = new List<int>();

        for (int i = 0; i < keyboardGO.Count; i++)
        {
            if (keyboardGO[i].connectedClass == null)
            {
                container.Add(i);
            }
            else if (keyboardGO[i].connectedClass.nativecharacter != keyboardGO[i].nativecharacter)
            {
                container.Add(i);
            }
        }

        return container;
    }

    /// <summary>
    /// Compares userchar and returns the last matching box index, or 999 when none match.
    /// </summary>
    int getReferenceBynativeChar(string _char)
    {
        int loc = 999;

        for (int j = 0; j < inputGo.Count; j++)
        {
            if (inputGo[j].userchar == _char)// goes to the place where it is typed
            {
                loc = j;
            }
        }

        return loc;
    }

    public void revealOneInput()
    {

    }

    #region Reveal 

    /// <summary>
    /// Fills a random free box with its correct letter when one exists, otherwise corrects a random
    /// wrong box; updateInputBox then grades the result, which can complete the puzzle.
    /// </summary>
    public void revealOperation()
    {
        List<int> arrayToBePassed = findFreePosition();

        if (arrayToBePassed.Count > 0)
        {
            revealByPassList(arrayToBePassed);
        }
        else
        {
            revealByPassArray(marks);
        }

        updateInputBox();
    }

    public int RevealOneKey()
    {
        int iKey = revealOneOperation();
        // The result is -1 when no key could be used; then no box is recoloured.
        if (iKey != -1)
        {
            ChangeColorOfIpToReveal(iKey);
        }
        updateInputBox();
        return iKey;
    }

    /// <summary>
    /// Returns the box index changed, or -1 when no key with the needed letter could be used.
    /// </summary>
    public int revealOneOperation()
    {
        List<int> arrayToBePassed = findFreePosition();

        if (arrayToBePassed.Count > 0)
        {
            return revealByPassList(arrayToBePassed);
        }
        else
        {
            return revealByPassArray(marks);
        }
    }

    /// <summary>
    /// Puts every box in its solved state and hides all keys, then lets updateInputBox see the full
    /// answer and run completion if state is still false.
    /// </summary>
    public void solveQuiz()
    {
        for (int i = 0; i < inputGo.Count; i++)
        {
            inputGo[i].solveInputBox();
            inputGo[i].changeBackGroundSprite(inputSprites[2]);
        }
        hideKeyboard();
        updateInputBox();

    }

    public void hideKeyboard()
    {
        for (int i = 0; i < keyboardGO.Count; i++)
        {
            keyboardGO[i].setActiveFalse();
        }
    }

    /// <summary>
    /// Scans only the first realword.Length marks, one per box, so the extra '.' entries of the
    /// 30-slot array are never returned.
    /// </summary>
    List<int> findFreePosition()
    {
        List<int> fpos = new List<int>();
        for (int i = 0; i < realword.Length; i++)
        {
            if (marks[i] == ".")
            {
                fpos.Add(i);
            }
        }
        return fpos;
    }

    void displ()
    {
        for (int i = 0; i < inputGo.Count; i++)
        {
            if (inputGo[i].userchar != null)
            {
                continue;
            }
        }
    }
    #endregion



    /// <summary>
    /// Picks a random free box and asks getReferenceBynativeCharofkeyboard for a key with its
    /// letter. Slot 0 of the answer is the key index, or 777 for none; slot 1 is 999 for a free key
    /// or 888 for a key in a wrong box. Returns the box index, or -1 when no key fits.
    /// </summary>
    int revealByPassList(List<int> freePositions)
    {

        int loc = getRand_number(freePositions); // accessable postion inside list..not the list

        int[] keyRef = getReferenceBynativeCharofkeyboard(inputGo[loc].nativecharacter);

        if (keyRef[0] != 777)
        {
            // A free key: link key and box both ways, record the letter in marks and hide the key.
            if (keyRef[1] == 999)
            {
                inputGo[loc].showText();
                inputGo[loc].userchar = inputGo[loc].nativecharacter;

                inputGo[loc].connectedClass = keyboardGO[keyRef[0]];

                keyboardGO[keyRef[0]].connectedClass = inputGo[loc];

                marks[loc] = inputGo[loc].nativecharacter;
                keyboardGO[keyRef[0]].setActiveFalse();

                return loc;
            }
            else if (keyRef[1] == 888)
            {
                // The key sits in another, wrong box: that box is emptied and marked free, its
                // link is cut, and the key is relinked to this box.
                inputGo[loc].showText();
                keyboardGO[keyRef[0]].connectedClass.changetext(string.Empty);
                marks[keyboardGO[keyRef[0]].connectedClass.number] = ".";

                inputGo[loc].connectedClass = keyboardGO[keyRef[0]];

                keyboardGO[keyRef[0]].connectedClass.connectedClass = null;
                keyboardGO[keyRef[0]].connectedClass = inputGo[loc];

                marks[loc] = inputGo[loc].nativecharacter;
                keyboardGO[keyRef[0]].changetoinvisible();

                return loc;
            }
        }
        return -1;
    }

    /// <summary>
    /// Boxes whose typed letter differs from their own letter, which includes boxes the player has
    /// left empty.
    /// </summary>
    List<int> getWrongInPositions()
    {
        List<int> container = new List<int>();
        for (int i = 0; i < inputGo.Count; i++)
        {
            if (inputGo[i].nativecharacter != inputGo[i].userchar)
            {
                container.Add(i);
            }
        }
        return container;
    }

    /// <summary>
    /// Returns the first box holding _char as a wrong letter, with 999 in slot 1; 777 and 888 when
    /// no box does.
    /// </summary>
    int[] findChar(string _char)
    {
        int[] val = new int[2];
        val[0] = 777;
        val[1] = 888;
        for (int j = 0; j < inputGo.Count; j++)
        {
            if (inputGo[j].userchar == _char && inputGo[j].nativecharacter != _char)// goes to the place where it is typed
            {
                val[0] = j;

                val[1] = 999;
                break;
            }
        }
        return val;
    }
    /// <summary>
    /// Keys are scanned in order and the first usable key with the letter wins, whether free or in
    /// a wrong box; keys in a box holding its correct letter are skipped.
    /// </summary>
    int[] getReferenceBynativeCharofkeyboard(string _char)
    {
        int[] keyRef = new int[2];
        keyRef[0] = 777;
        keyRef[1] = 888;
        for (int j = 0; j < keyboardGO.Count; j++)
        {
            if (keyboardGO[j].nativecharacter == _char && keyboardGO[j].connectedClass == null)// goes to the place where it is typed
            {
                keyRef[0] = j;
                keyRef[1] = 999;
                break;
            }
            else if (keyboardGO[j].nativecharacter == _char && keyboardGO[j].connectedClass != null) // goes to the place where it is typed
            {
                if (keyboardGO[j].connectedClass.userchar != keyboardGO[j].connectedClass.nativecharacter)
                {
                    keyRef[0] = j;
                    keyRef[1] = 888;
                    break;
                }
            }
        }
        return keyRef;
    }

    /// <summary>
    /// Used when marks has no free box. A random wrong box is corrected by moving in a key that
    /// carries its letter.
    /// </summary>
    int revealByPassArray(string[] array)
    {
        List<int> pos_in = getWrongInPositions();
        if (pos_in.Count != 0)
        {
            int range = pos_in.Count;
            // With one wrong box range becomes 0, and Random.Range(0, 0) returns 0, the same index
            // Random.Range(0, 1) gives; with 3 wrong boxes, pick is 0, 1 or 2.
            if (range == 1)
            {
                range--;
            }

            int pick = UnityEngine.Random.Range(0, range);

            int[] keyRef = getReferenceBynativeCharofkeyboard(inputGo[pos_in[pick]].nativecharacter);

            if (keyRef[0] != 777)
            {
                // A free key: the box's current key is shown and unlinked, and the free key takes
                // its place; this step needs the picked box to be linked to a key.
                if (keyRef[1] == 999)
                {
                    inputGo[pos_in[pick]].showText();

                    inputGo[pos_in[pick]].connectedClass.changetovisible();
                    inputGo[pos_in[pick]].connectedClass.userchar = string.Empty;
                    inputGo[pos_in[pick]].connectedClass.connectedClass = null;
                    inputGo[pos_in[pick]].connectedClass = keyboardGO[keyRef[0]];
                    keyboardGO[keyRef[0]].connectedClass = inputGo[pos_in[pick]];

                    marks[pos_in[pick]] = inputGo[pos_in[pick]].nativecharacter;
                    keyboardGO[keyRef[0]].setActiveFalse();


                    return pos_in[pick];

                }
                else if (keyRef[1] == 888)
                {
                    // The key sits in another wrong box h. This box's own key is released, box h
                    // is emptied and freed, and the key moves here with the correct letter. The
                    // '.' written to this box's mark is replaced at the end.
                    inputGo[pos_in[pick]].changetext(string.Empty);

                    inputGo[pos_in[pick]].connectedClass.connectedClass = null;
                    inputGo[pos_in[pick]].connectedClass.changetovisible();
                    inputGo[pos_in[pick]].connectedClass = null;


                    keyboardGO[keyRef[0]].connectedClass.changetext(string.Empty);
                    int h = keyboardGO[keyRef[0]].connectedClass.number;
                    keyboardGO[keyRef[0]].connectedClass.connectedClass = null;
                    marks[h] = ".";
                    keyboardGO[keyRef[0]].setActiveFalse();

                    keyboardGO[keyRef[0]].connectedClass = inputGo[pos_in[pick]];


                    marks[pos_in[pick]] = ".";

                    inputGo[pos_in[pick]].connectedClass = keyboardGO[keyRef[0]];
                    inputGo[pos_in[pick]].showText();
                    inputGo[pos_in[pick]].connectedClass.changetoinvisible();
                    inputGo[pos_in[pick]].userchar = inputGo[pos_in[pick]].nativecharacter;
                    marks[pos_in[pick]] = inputGo[pos_in[pick]].nativecharacter;


                    return pos_in[pick];
                }
            }


        }
        return -1;
    }


    // Executes on typing everytime
    int checkSolution()
    {
        // Returns 0 if any box is empty, else 1 if any letter is wrong, else 2. Example against
        // ABC: A, empty, C gives 0; A, X, C gives 1; A, B, C gives 2.
        for (int i = 0; i < inputGo.Count; i++)
        {
            if (inputGo[i].userchar == string.Empty)
            {
                return 0;
            }
        }
        for (int i = 0; i < inputGo.Count; i++)
        {
            if (inputGo[i].userchar != inputGo[i].nativecharacter)
            {
                return 1;
            }
        }
        return 2;
    }

    public void DeactivateIpBox()
    {
        for (int i = 0; i < inputGo.Count; i++)
        {
            inputGo[i].inActivate();
        }
    }
    public void ActivateIpBox()
    {
        for (int i = 0; i < inputGo.Count; i++)
        {
            inputGo[i].Activate();
        }
    }
    /// <summary>
    /// checkSolution runs again for each branch tested. Only interactable boxes are recoloured, so
    /// boxes locked by reveal or restore keep their sprite.
    /// </summary>
    private void updateInputBox()// each time updates the input
    {
        if (checkSolution() == 0)
        {
            for (int i = 0; i < inputGo.Count; i++)
            {
                if (inputGo[i].GetComponent<Button>().interactable)
                {
                    inputGo[i].GetComponentInChildren<Image>().sprite = inputSprites[0];

                }
            }
        }
        
        
        
        else if (checkSolution() == 1)
        {
            for (int i = 0; i < inputGo.Count; i++)
            {

                if (inputGo[i].GetComponent<Button>().interactable)
                {
                    inputGo[i].changeTextColor(Color.black);
                    inputGo[i].GetComponentInChildren<Image>().sprite = inputSprites[1];
                }
            }
            // Wrong-answer vibration and sound play once per check.
            AnsWrongTransitions();
        }
        else if (checkSolution() == 2 && !state)
        {
            //*********************Level Completed*******************//
            setInBtnInvisible();
            // Completion runs once. The boxes were just hidden, and each coroutine shows its box
            // again with the solved sprite and a jump, 0.1 s after the one before; state = true
            // stops later checks repeating this.
            for (int i = 0; i < inputGo.Count; i++)
            {
                inputGo[i].changeTextColor(Color.black);
                StartCoroutine(PlayAnimationOfIpBox(inputGo[i], 0.0f + (i * 0.1f)));
            }
            state = true;

            // Subscribers are told first; the screen rebuild through MainGui follows after a
            // 2-second wait.
            puzzleSolved();
            StartCoroutine(WaitAndRun(2f));
        }
    }

    //*******************************************//
    IEnumerator WaitAndRun(float _fHowLong)
    {
        yield return new WaitForSeconds(_fHowLong);
        Persistent<MainGui>.Instance._BuildGameScreenWithoutIenum();
    }

    void setInBtnInvisible()
    {
        for (int i = 0; i < inputGo.Count; i++)
        {
            inputGo[i].setActiveFalse();
        }
    }

    IEnumerator PlayAnimationOfIpBox(PrefabClass objPre, float _fHowLong)
    {
        yield return new WaitForSeconds(_fHowLong);
        // Unity's overloaded null check is also true for a destroyed component, so a box removed
        // during the wait is skipped.
        if (objPre != null)
        {
            objPre.setActiveTrue();
            objPre.GetComponentInChildren<Image>().sprite = inputSprites[2];
            objPre.PlayJumpAnimation(objPre);

        }
    }

    IEnumerator PlayAnimationOfKeyBrd(PrefabClass objPre, float _fHowLong)
    {
        yield return new WaitForSeconds(_fHowLong);
        // Same guard for keys; a key removed before its delay ends only logs a message.
        if (objPre != null)
        {
            objPre.setActiveTrue();
        }
        else
        {
            Debug.Log("prefab is null dude");
        }
    }


    void AnsWrongTransitions()
    {
        // Runs on every check that finds a full but wrong answer, so each further tap while that
        // holds vibrates and plays the sound again.
        Persistent<MusicManager>.Instance.VibrateDevice(10);
        Persistent<MusicManager>.Instance.PlayAnsWrong();


    }


    public void puzzleState(string empty)
    {

    }

    #region utilities
    /// <summary>
    /// The list must not be empty: for an empty list Random.Range(0, 0) returns 0 and list[0]
    /// throws, so callers check Count first.
    /// </summary>
    int getRand_number(List<int> list)
    {
        int r = UnityEngine.Random.Range(0, list.Count);
        return list[r];
    }

    /// <summary>
    /// The scan covers all 30 marks, so with every box filled it returns the index just past the
    /// last box, e.g. 5 for five boxes; the tap handler rejects that with cursor &lt;
    /// inputGo.Count.
    /// </summary>
    int cursorposition()
    {
        int p = 999;
        for (int i = 0; i < marks.Length; i++)
        {
            if (marks[i] == ".")
            {
                p = i;
                break;
            }
        }
        return p;
    }

    /// <summary>
    /// Instantiates a box or key according to textureName and attaches the tap handler. The closure
    /// captures go and looks up its PrefabClass only when tapped, because arrangeRow adds that
    /// component after this returns.
    /// </summary>
    GameObject prefabcreator(float x, float y)
    {

        GameObject go;
        if (textureName == CustomButton_Data.INPUT_BUTTON_TEXTURE)
        {
            go = Instantiate(Persistent<GameObjects>.Instance.IpBtn, new Vector3(x, y), Quaternion.identity);
        }
        else
        {
            go = Instantiate(Persistent<GameObjects>.Instance.keyBtn, new Vector3(x, y), Quaternion.identity);
        }
        go.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            PrefabClass classref = go.GetComponent<PrefabClass>();
            if (classref.inputorkey)
            {

                // Disabled boxes, such as those prefilled by inputbox_datainit, ignore taps;
                // tapping an enabled, filled box empties it and shows and unlinks its key.
                if (classref.enabled == true)
                {
                    // A mark other than '.' means filled, and the box's key is dereferenced, so a
                    // filled, enabled box must be linked to a key.
                    if (marks[classref.number] != ".")
                    {
                        classref.connectedClass.changetovisible();
                        classref.connectedClass.connectedClass = null;
                        classref.userchar = null;
                        marks[classref.number] = ".";
                        classref.changetext(string.Empty);
                        classref.changeBackGroundSprite(inputSprites[4]);
                        classref.connectedClass = null;
                    }
                }
            }
            else
            {
                // A key tap fills the first free box with the key's letter, links key and box both
                // ways, records the letter in marks and hides the key.
                cursor = cursorposition();
                if (cursor != 999)
                {

                    if (cursor < inputGo.Count)
                    {
                        cursorclassref = inputGo[cursor];
                        cursorclassref.changetext(classref.userchar);

                        cursorclassref.setRefClass(classref);

                        classref.connectedClass = cursorclassref;


                        cursorclassref.userchar = classref.nativecharacter;
                        cursorclassref.changetext(classref.nativecharacter);
                        classref.setActiveFalse();
                        marks[cursor] = classref.nativecharacter;
                        classref.connectedClass = cursorclassref;

                        classref.changeBackGroundSprite(inputSprites[4]);
                    }
                }
            }
            // Every tap, even one that changes nothing, plays the key sound and regrades the
            // boxes.
            PlayKeySound();
            updateInputBox();
         

        });

        #endregion
        return go;
    }
    /// <summary>
    /// Only hides the panel; the key objects and puzzle state are kept.
    /// </summary>
    public void DeleteKeyboard()
    {
        keyboard.SetActive(false);
    }
    public void EnableKeyboard()
    {
        keyboard.SetActive(true);
    }

    private void PlayKeySound()
    {
        Persistent<MusicManager>.Instance.PlayAudio(1);
    }
}
