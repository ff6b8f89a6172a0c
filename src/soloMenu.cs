using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Solo results menu: shows the score just played and the best, adds the score to coins, and
/// submits the best to the dreamlo board under the saved name and ID. Skin and accessory browsing
/// move sharedGameData.iS and iA.
/// </summary>
public class soloMenu : MonoBehaviour
{

    Text rankListText;
    Text nameListText;
    Text killsListText;
    Text inputText;
    Text placeholderText;
    Text rankText;

    Button musicButton;
    public Sprite spriteNotMusic;
    public Sprite spriteMusicP;
    public Sprite spriteMusicU;

    /// <summary>
    /// One slot per skin index, 0 to 41. A 1 means unlocked and 0 means locked, so the arrow
    /// handlers check this array and don't read PlayerPrefs.
    /// </summary>
    int[] skinsPrefArray;

    /// <summary>
    /// One slot per accessory index, 0 to 28. A 1 means unlocked.
    /// </summary>
    int[] accessoriesPrefArray;

    void Awake()
    {
        // GameObject.Find only returns active objects, so these panels can't be found by name once
        // they are switched off here.
        GameObject.Find("menuMobile").SetActive(false);
        GameObject.Find("blanketMobile").SetActive(false);
        GameObject.Find("leaderBoardMenuMobile").SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

        // Must be found before PlaySoundMap, which sets this button's sprite.
        musicButton = GameObject.Find("musicButton").GetComponent<Button>();

        PlaySoundMap();

        //Setup the skins and accesso PrefArrays
        skinsPrefArray = new int[42];
        // The sizes must cover the arrow limits: skins go up to index 41 and accessories up to 28.
        accessoriesPrefArray = new int[29];
        FillSkinsPrefArray();
        FillAccessoriesPrefArray();

        // Indexes both arrays with the shared selection, so it has to run after they are filled.
        SetUiSkinAccessory();

        //Start Animations
        GameObject.Find("blackScreenUI").GetComponent<Animation>().Play("fadeOutPlayersUI");
        GameObject.Find("blanket").GetComponent<Animation>().Play("blanketGrow");

        // These lookups must come before CheckNewScore, because a new best starts SendScore and it
        // writes to these texts before its first yield.
        rankListText = GameObject.Find("rankListText").GetComponent<Text>();
        nameListText = GameObject.Find("nameListText").GetComponent<Text>();
        killsListText = GameObject.Find("killsListText").GetComponent<Text>();
        inputText = GameObject.Find("inputText").GetComponent<Text>();
        placeholderText = GameObject.Find("placeholderText").GetComponent<Text>();
        rankText = GameObject.Find("rankText").GetComponent<Text>();

        CheckNewScore(sharedGameData.cScore);

    }

    /// <summary>
    /// Starts the looping music or stops it to match sharedGameData.fMute, and picks the button
    /// sprite to match.
    /// </summary>
    void PlaySoundMap()
    {

        SpriteState ss = new SpriteState();

        if (!sharedGameData.fMute)
        {
            GameObject.Find("soloMenuSound").GetComponent<AudioSource>().Play();
            GameObject.Find("soloMenuSound").GetComponent<AudioSource>().loop = true;

            musicButton.image.sprite = spriteMusicU;
            ss.highlightedSprite = spriteMusicU;
            ss.pressedSprite = spriteMusicP;
        }
        else
        {
            GameObject.Find("soloMenuSound").GetComponent<AudioSource>().Stop();

            musicButton.image.sprite = spriteNotMusic;
            ss.highlightedSprite = spriteNotMusic;
            ss.pressedSprite = spriteMusicP;
        }
        musicButton.spriteState = ss;
    }


    /// <summary>
    /// Alpha, interactable and blocksRaycasts change together, so the hidden panel neither shows
    /// nor catches taps.
    /// </summary>
    public void RankBack()
    {

        GameObject.Find("botonSound").GetComponent<AudioSource>().Play();

        GameObject.Find("leaderBoardMenu").GetComponent<CanvasGroup>().alpha = 0;
        GameObject.Find("leaderBoardMenu").GetComponent<CanvasGroup>().interactable = false;
        GameObject.Find("leaderBoardMenu").GetComponent<CanvasGroup>().blocksRaycasts = false;

        GameObject.Find("menu").GetComponent<CanvasGroup>().alpha = 1;
        GameObject.Find("menu").GetComponent<CanvasGroup>().interactable = true;
        GameObject.Find("menu").GetComponent<CanvasGroup>().blocksRaycasts = true;


    }


    public void RankGo()
    {
        GameObject.Find("botonSound").GetComponent<AudioSource>().Play();


        // GetInt returns 0 while no best has been stored.
        GameObject.Find("bestScoreLeader").GetComponent<Text>().text = "Best: " + PlayerPrefs.GetInt("hScore").ToString();

        GameObject.Find("menu").GetComponent<CanvasGroup>().alpha = 0;
        GameObject.Find("menu").GetComponent<CanvasGroup>().interactable = false;
        GameObject.Find("menu").GetComponent<CanvasGroup>().blocksRaycasts = false;

        GameObject.Find("leaderBoardMenu").GetComponent<CanvasGroup>().alpha = 1;
        GameObject.Find("leaderBoardMenu").GetComponent<CanvasGroup>().interactable = true;
        GameObject.Find("leaderBoardMenu").GetComponent<CanvasGroup>().blocksRaycasts = true;


        // Submits the stored best again, and a successful send reloads the list.
        StartCoroutine(SendScore(PlayerPrefs.GetInt("hScore")));


    }
    //Goto solo
    public void GoToSolo()
    {
        StartCoroutine(CoGoToSolo());
    }
    /// <summary>
    /// Only leaves for the solo scene when the selected skin is unlocked. Otherwise it plays the
    /// error sound and stays.
    /// </summary>
    public IEnumerator CoGoToSolo()
    {
        // Check if the skin selected is available to play sololevel or not too
        if (sharedGameData.fSkinAvailable)
        {
            GameObject.Find("soloMenuSound").GetComponent<AudioSource>().Stop();
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
            GameObject.Find("transitionSound").GetComponent<AudioSource>().Play();

            GameObject.Find("transitionSideUI").GetComponent<transitionSide>().DoAnimation();
            GameObject.Find("menu").GetComponent<Animation>().Play("menuOut");
            GameObject.Find("blanket").GetComponent<Animation>().Play("blanketShrink");

            // Gives the transition, menu and blanket animations two seconds to play before the
            // scene is replaced.
            yield return new WaitForSeconds(2f);
            SceneManager.LoadScene("solo");

        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }
    //Go back to the main menu
    public void GoToMenu()
    {
        StartCoroutine(CoGoToMenu());
    }
    public IEnumerator CoGoToMenu()
    {
        GameObject.Find("soloMenuSound").GetComponent<AudioSource>().Stop();
        GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
        GameObject.Find("blackScreenUI").GetComponent<Animation>().Play("fadeInPlayersUI");
        // Blocks taps during the two-second fade, so no menu button fires mid-transition.
        GameObject.Find("blackScreenUI").GetComponent<CanvasGroup>().blocksRaycasts = true;

        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("versus");
    }

    /// <summary>
    /// Flips sharedGameData.fMute, starts or stops the menu music, and swaps the button sprites to
    /// match.
    /// </summary>
    public void MuteSound()
    {
        SpriteState ss = new SpriteState();

        GameObject.Find("botonSound").GetComponent<AudioSource>().Play();

        if (!sharedGameData.fMute)
        {
            sharedGameData.fMute = true;
            GameObject.Find("soloMenuSound").GetComponent<AudioSource>().Stop();

            musicButton.image.sprite = spriteNotMusic;
            ss.highlightedSprite = spriteNotMusic;
            ss.pressedSprite = spriteMusicP;
        }
        else
        {
            sharedGameData.fMute = false;
            GameObject.Find("soloMenuSound").GetComponent<AudioSource>().Play();
            GameObject.Find("soloMenuSound").GetComponent<AudioSource>().loop = true;

            musicButton.image.sprite = spriteMusicU;
            ss.highlightedSprite = spriteMusicU;
            ss.pressedSprite = spriteMusicP;
        }

        //You have to assign the sprite State to the button after change it
        musicButton.spriteState = ss;


    }

    //Check if its a new score the last player played
    public void CheckNewScore(int s)
    {

        // A score counts as the new best only when strictly higher, so a tie keeps the old best
        // and sends nothing. With no best stored, any score above 0 counts.
        if (s > PlayerPrefs.GetInt("hScore"))
        {
            PlayerPrefs.SetInt("hScore", s);
            GameObject.Find("hsSound").GetComponent<AudioSource>().Play();

            GameObject.Find("new-best-Image").GetComponent<CanvasGroup>().alpha = 1;
            GameObject.Find("labelBest").gameObject.SetActive(false);

            // Only a new best is submitted from here.
            StartCoroutine(SendScore(s));
        }

        // Shows sharedGameData.cScore, the same value Start passes in as s.
        GameObject.Find("currentScoreText").GetComponent<Text>().text = sharedGameData.cScore.ToString();
        GameObject.Find("bestScoreText").GetComponent<Text>().text = PlayerPrefs.GetInt("hScore").ToString();

        //Update the number of coins in our user
        int coins = PlayerPrefs.GetInt("coins");
        // Every score is added to coins, new best or not. For example, 120 coins and a score of 35
        // leave 155.
        coins += s;
        PlayerPrefs.SetInt("coins", coins);

        GameObject.Find("coins-text").GetComponent<Text>().text = "x " + coins;
    }

    /// <summary>
    /// Downloads the whole board as JSON and fills three columns, one line per entry, numbering
    /// ranks from 1 in the order received.
    /// </summary>
    IEnumerator GetScores()
    {
        string getScoresUrl = "http://dreamlo.com/lb/YOUR_DREAMLO_PRIVATE_KEY/json";

        WWW www = new WWW(getScoresUrl);
        yield return www;

        if (www.error == null)
        {
            SimpleJSON.JSONNode scoresData = SimpleJSON.JSON.Parse(www.text);
            string sRank = string.Empty;
            string sName = string.Empty;
            string sKills = string.Empty;

            var rT = GameObject.Find("rankListText").GetComponent<RectTransform>();
            // The bottom offset drops by 30 per entry so the text box grows with the list. 5
            // entries give 230 - 150 = 80, and 8 entries give -10.
            rT.offsetMin = new Vector2(rT.offsetMin.x, 230 - (30 * scoresData["dreamlo"]["leaderboard"]["entry"].Count));
            rT.offsetMax = new Vector2(rT.offsetMax.x, 0);
            for (int i = 0; i < scoresData["dreamlo"]["leaderboard"]["entry"].Count; i++)
            {
                sRank += (i + 1).ToString() + "\n";
                sName += scoresData["dreamlo"]["leaderboard"]["entry"][i]["name"].Value + "\n";
                sKills += scoresData["dreamlo"]["leaderboard"]["entry"][i]["score"].Value + "\n";
            }

            // The player's own rank is fetched after each board refresh.
            StartCoroutine(GetMyRank());
            if (GameObject.Find("leaderBoardMenu").GetComponent<RectTransform>().localPosition.x == 0)
            {
                GameObject.Find("growSound").GetComponent<AudioSource>().Play();
            }
            rankListText.text = sRank;
            nameListText.text = sName;
            killsListText.text = sKills;
        }
        else
        {
            nameListText.text = "We couldn't get the leaderboard, Check your internet connection :(";
        }

    }


    IEnumerator GetMyRank()
    {
        //We dont use all the leaderboard data we only need the name of the playeer to get its rank
        string myCurrentName = PlayerPrefs.GetString("myName");

        // Escaped so spaces and symbols stay inside one path segment.
        string getMyScoreUrl = "http://dreamlo.com/lb/YOUR_DREAMLO_PRIVATE_KEY/pipe-get/" + Uri.EscapeDataString(myCurrentName);

        WWW wwwA = new WWW(getMyScoreUrl);
        yield return wwwA;

        if (wwwA.error == null)
        {
            string fetchedData = wwwA.text;
            // An empty reply means the name is not on the board.
            if (fetchedData == string.Empty)
            {
                rankText.text = "My Global Rank: Below 5000";
            }
            else
            {
                //we essentially got the text seaparated by | so we store in an array to later get the data we r interested in which is the position of the player
                string[] fetchedDataString = fetchedData.Split(new string[] { "|" }, StringSplitOptions.None);
                // Field 5 of the pipe-separated reply is treated as a zero-based position, so a 0
                // there shows rank 1.
                int global = int.Parse(fetchedDataString[5]) + 1;
                rankText.text = "My Global Rank:" + global.ToString();
            }
        }
        else
        {
            rankText.text = "Check your internet connection :(";
        }

    }

    // We need to send the score of our player to the leaderboard based on our  username, the new one or that we already have plus an id in case someone pick our username so we know if its us or not
    IEnumerator SendScore(int highScoreTemp)
    {
        //We just check if its a new user to randomize a name
        if (PlayerPrefs.GetString("myName") == string.Empty)
        {
            // A first-time player gets the prefix plus a number from 0 to 8999, since Range with
            // ints excludes the upper bound.
            int rN = UnityEngine.Random.Range(0, 9000);
            PlayerPrefs.SetString("myName", "Pikuniku" + rN);
        }
        placeholderText.text = PlayerPrefs.GetString("myName"); ;
        string myCurrentName = PlayerPrefs.GetString("myName");
        string myCurrentID = PlayerPrefs.GetString("myID");

        // The columns stay cleared with a loading line until GetScores refills them or an error
        // replaces it.
        rankListText.text = string.Empty;
        killsListText.text = string.Empty;
        nameListText.text = "Loading scores...";

        //We need to percent-encode the name (empty space becomes "%20" and so on) so it stays a single valid path part for dreamlo and not changes for it
        var newName = Uri.EscapeDataString(myCurrentName); ;

        //Here we are getting the data but in a different manner for the name method
        //we send name and any value because the ouput is separated by | so we dont really get the data from what we are fetching we are fetching the diiference like other people is with these certain name and high score and you are not becuase our id is different
        //So we have to check which is the best place (the score is lower then other people but the name can be the same that other people so we have to check the id too if its the same we can rank ourselves)

        string getMyScoreUrl = "http://dreamlo.com/lb/YOUR_DREAMLO_PRIVATE_KEY/pipe-get/" + newName;

        // The name is looked up first, to learn whether it is free, ours, or taken by another ID.
        WWW wwwA = new WWW(getMyScoreUrl);
        yield return wwwA;

        if (wwwA.error == null)
        {
            string[] fetchedDataString = wwwA.text.Split(new string[] { "|" }, StringSplitOptions.None);


            //Case in which the name isnt in the leaderboard
            if (fetchedDataString[0] == string.Empty)
            {
                // The add path is name/score/0/ID. The ID travels in the text field, so a later
                // lookup can tell whose entry it is.
                string sendScoreUrl = "http://dreamlo.com/lb/YOUR_DREAMLO_PRIVATE_KEY/add/" + newName + "/" + highScoreTemp + "/0/" + myCurrentID;

                WWW www = new WWW(sendScoreUrl);
                yield return www;

                if (www.error == null)
                {
                    //if the score gets sended well we can update the leaderboars
                    StartCoroutine(GetScores());
                }
                else
                {
                    nameListText.text = "We couldn't send your score:( Check your internet connection or try not using weird characters in your Name";
                    GameObject.Find("emptySound").GetComponent<AudioSource>().Play();

                    var rT = GameObject.Find("rankListText").GetComponent<RectTransform>();
                    // Errors show a single line, so the text box gets a fixed bottom offset of 200
                    // in place of the per-entry height.
                    rT.offsetMin = new Vector2(rT.offsetMin.x, 200);
                    rT.offsetMax = new Vector2(rT.offsetMax.x, 0);
                }
                //Case in which the name is in the leaderboard but the id in the 3 possition is our so our high score compare to this one and we place it there in the proper position
            }
            else if (fetchedDataString[3] == myCurrentID)
            {
                //If there already a name in ur id  but the name is ours even if the score is loweer we go ahead and place it
                string sendScoreUrl = "http://dreamlo.com/lb/YOUR_DREAMLO_PRIVATE_KEY/add/" + newName + "/" + highScoreTemp + "/0/" + myCurrentID;

                // Field 3 holds the ID stored with the entry. A match means the entry is ours, so
                // the score goes out under the same name.
                WWW www = new WWW(sendScoreUrl);
                yield return www;

                if (www.error == null)
                {
                    //if the score gets sended well we can update the leaderboars
                    StartCoroutine(GetScores());
                }
                else
                {
                    nameListText.text = "We couldn't send your score:( Check your internet connection or try not using weird characters in your Name";
                    GameObject.Find("emptySound").GetComponent<AudioSource>().Play();

                    var rT = GameObject.Find("rankListText").GetComponent<RectTransform>();
                    rT.offsetMin = new Vector2(rT.offsetMin.x, 200);
                    rT.offsetMax = new Vector2(rT.offsetMax.x, 0);
                }
                //Case in which someone has that name and its not us so we need to random a number for our name
            }
            else
            {
                // The name belongs to another ID, so 0 to 8999 is appended and saved. Each clash
                // makes the name longer.
                int rN = UnityEngine.Random.Range(0, 9000);
                myCurrentName += rN.ToString();
                PlayerPrefs.SetString("myName", myCurrentName);
                placeholderText.text = myCurrentName;
                inputText.text = myCurrentName;

                var newName2 = Uri.EscapeDataString(myCurrentName);

                // The suffixed name goes straight to add with no second lookup.
                string sendScoreUrl = "http://dreamlo.com/lb/YOUR_DREAMLO_PRIVATE_KEY/add/" + newName2 + "/" + highScoreTemp + "/0/" + myCurrentID;

                WWW www = new WWW(sendScoreUrl);
                yield return www;
                if (www.error == null)
                {
                    //if the score gets sended well we can update the leaderboars
                    StartCoroutine(GetScores());
                }
                else
                {
                    nameListText.text = "We couldn't send your score:( Check your internet connection or try not using weird characters in your Name";
                    GameObject.Find("emptySound").GetComponent<AudioSource>().Play();

                    var rT = GameObject.Find("rankListText").GetComponent<RectTransform>();
                    rT.offsetMin = new Vector2(rT.offsetMin.x, 200);
                    rT.offsetMax = new Vector2(rT.offsetMax.x, 0);
                }
            }


        }
        else
        {
            // The lookup failed, so no score is sent.
            nameListText.text = "We couldn't send your score:( Check your internet connection or try not using weird characters in your Name";
            GameObject.Find("emptySound").GetComponent<AudioSource>().Play();

            var rT = GameObject.Find("rankListText").GetComponent<RectTransform>();
            rT.offsetMin = new Vector2(rT.offsetMin.x, 200);
            rT.offsetMax = new Vector2(rT.offsetMax.x, 0);
        }
    }

    public void SendNewNameToBoard()
    {
        //we check if the player wrote a valid username and we sent to send score where we random all the posible cases
        if (inputText.text != string.Empty && inputText.text.Length > 4)
        {
            PlayerPrefs.SetString("myName", inputText.text);
            StartCoroutine(SendScore(PlayerPrefs.GetInt("hScore")));
        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
            rankListText.text = string.Empty;
            killsListText.text = string.Empty;
            nameListText.text = "Name to short :(";
            var rT = GameObject.Find("rankListText").GetComponent<RectTransform>();
            // Same one-line error layout as a failed send.
            rT.offsetMin = new Vector2(rT.offsetMin.x, 200);
            rT.offsetMax = new Vector2(rT.offsetMax.x, 0);
        }
    }
    //Claculate the skinsPrefArray to manage the UI of the buttons and get if ocontains a skin or not and mmanage everything on the array insted of the playerprefs
    public void FillSkinsPrefArray()
    {
        //First skin agains is always available
        skinsPrefArray[0] = 1;
        // Skin 0 is always unlocked. Skins 1 to 41 count as unlocked only when the key "s" plus
        // the index holds 1.
        for (int i = 1; i < 42; i++)
        {
            if (PlayerPrefs.GetInt("s" + i) == 1)
            {
                skinsPrefArray[i] = 1;
            }
            else
            {
                skinsPrefArray[i] = 0;
            }
        }
    }
    //Same story but with the accesosires
    public void FillAccessoriesPrefArray()
    {
        //First skin agains is always available
        accessoriesPrefArray[0] = 1;

        // Accessories unlock in order: every index below Aindex counts as unlocked. For example,
        // Aindex 5 unlocks 0 to 4, and slots not set stay 0.
        int aIndex =PlayerPrefs.GetInt("Aindex");
        for (int i = 1; i < aIndex; i++)
        {
            accessoriesPrefArray[i] = 1;
        }
    }


    //Right acces for our skins dict element
    public void RightArrowSkin()
    {
        // 41 is the last skin index. A locked skin shows its locked sprite, hides the face and
        // clears fSkinAvailable, which stops CoGoToSolo.
        if (sharedGameData.iS + 1 <= 41)
        {
            sharedGameData.iS += 1;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();

            //We need to ways of update the UI skin player button
            //One in case the we want to use the skin and the other one to show to the user that its locked
            if (skinsPrefArray[sharedGameData.iS] == 1)
            {
                GameObject.Find("playerSkin").GetComponent< Image>().sprite = sharedGameData.dictSprites["comida_" + sharedGameData.iS.ToString()];
                GameObject.Find("cara").GetComponent<CanvasGroup>().alpha=1;
                sharedGameData.fSkinAvailable = true;
            }
            else
            {
                GameObject.Find("playerSkin").GetComponent<Image>().sprite = sharedGameData.dictSpritesL["comidaLocked_" + sharedGameData.iS.ToString()];
                GameObject.Find("cara").GetComponent<CanvasGroup>().alpha = 0;
                sharedGameData.fSkinAvailable = false;
            }


        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }

    //Just at the beggigin of the scene to sync the selected skin with UI
    public void SetUiSkinAccessory()
    {
        //Same code as before but only for the start of the scene its the same repeated
        if (skinsPrefArray[sharedGameData.iS] == 1)
        {
            GameObject.Find("playerSkin").GetComponent<Image>().sprite = sharedGameData.dictSprites["comida_" + sharedGameData.iS.ToString()];
            GameObject.Find("cara").GetComponent<CanvasGroup>().alpha = 1;
            sharedGameData.fSkinAvailable = true;
        }
        else
        {
            GameObject.Find("playerSkin").GetComponent<Image>().sprite = sharedGameData.dictSpritesL["comidaLocked_" + sharedGameData.iS.ToString()];
            GameObject.Find("cara").GetComponent<CanvasGroup>().alpha = 0;
            sharedGameData.fSkinAvailable = false;
        }

        //Same story with the accessoires but only in the UI part of this scene not  for the main game
        if (sharedGameData.iA >= 0)
        {
            if (accessoriesPrefArray[sharedGameData.iA] == 1)
            {
                GameObject.Find("playerAccesso").GetComponent<Image>().sprite = sharedGameData.dictSpritesAc["a_" + sharedGameData.iA.ToString()];
                sharedGameData.fAcceAvailable = true;
            }
            else
            {
                GameObject.Find("playerAccesso").GetComponent<Image>().sprite = sharedGameData.dictSpritesAcL["aLocked_" + sharedGameData.iA.ToString()];
                sharedGameData.fAcceAvailable = false;
            }
        }
        else
        {
            GameObject.Find("playerAccesso").GetComponent<Image>().enabled = false;
        }

    }

    //Left Arrow for the Skins but same story like before
    public void LeftArrowSkin()
    {
        // Stops at 0 with no wrap-around.
        if (sharedGameData.iS - 1 >= 0)
        {
            sharedGameData.iS -= 1;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();

            if (skinsPrefArray[sharedGameData.iS] == 1)
            {
                GameObject.Find("playerSkin").GetComponent<Image>().sprite = sharedGameData.dictSprites["comida_" + sharedGameData.iS.ToString()];
                GameObject.Find("cara").GetComponent<CanvasGroup>().alpha = 1;
                sharedGameData.fSkinAvailable = true;
            }
            else
            {
                GameObject.Find("playerSkin").GetComponent<Image>().sprite = sharedGameData.dictSpritesL["comidaLocked_" + sharedGameData.iS.ToString()];
                GameObject.Find("cara").GetComponent<CanvasGroup>().alpha = 0;
                sharedGameData.fSkinAvailable = false;
            }

        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }
    //Right arrow for UI accessoires too
    public void RightArrowAccesso()
    {
        // 26 + 2 = 28 is the last accessory index. The image is re-enabled because stepping up
        // from -1 left it hidden.
        if (sharedGameData.iA + 1 <= (26 + 2))
        {
            sharedGameData.iA += 1;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
            GameObject.Find("playerAccesso").GetComponent<Image>().enabled = true;

            if (accessoriesPrefArray[sharedGameData.iA] == 1)
            {
                GameObject.Find("playerAccesso").GetComponent<Image>().sprite = sharedGameData.dictSpritesAc["a_" + sharedGameData.iA.ToString()];
                sharedGameData.fAcceAvailable = true;
            }
            else
            {
                GameObject.Find("playerAccesso").GetComponent<Image>().sprite = sharedGameData.dictSpritesAcL["aLocked_" + sharedGameData.iA.ToString()];
                sharedGameData.fAcceAvailable = false;
            }


        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }
    //Left Arrow same story
    public void LeftArrowAccesso()
    {
        if (sharedGameData.iA - 1 >= 0)
        {
            sharedGameData.iA -= 1;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();

            if (accessoriesPrefArray[sharedGameData.iA] == 1)
            {
                GameObject.Find("playerAccesso").GetComponent<Image>().sprite = sharedGameData.dictSpritesAc["a_" + sharedGameData.iA.ToString()];
                sharedGameData.fAcceAvailable = true;
            }
            else
            {
                GameObject.Find("playerAccesso").GetComponent<Image>().sprite = sharedGameData.dictSpritesAcL["aLocked_" + sharedGameData.iA.ToString()];
                sharedGameData.fAcceAvailable = false;
            }

        }
        else if (sharedGameData.iA - 1 == -1)
        {
            // Stepping below 0 lands on -1, the no-accessory state, where only the image is
            // hidden. Going lower plays the error sound.
            sharedGameData.iA -= 1;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
            GameObject.Find("playerAccesso").GetComponent<Image>().enabled = false;

        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }



}
