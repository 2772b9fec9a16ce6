/*
 * Runs the player character of a five-lane endless runner and draws its menus. Start restores
 * volume, music, power-up stock, language strings, the saved skin slot and the shader mode from
 * PlayerPrefs, and reads custom skin PNGs from persistent storage. While `game` is true, Update
 * moves the runner forward, reads keyboard axes or the touch pad to change lanes, jump or roll,
 * ramps speed and music pitch, and ends the run through GameOver, which hands off to rCont.
 * FixJump and Clung put the runner into one-second catch or clung states that make Update lower
 * its speed. OnGUI draws the immediate-mode menus when `game` is true and speed is exactly zero,
 * and the results screen after a run. Custom skins are downloaded, shifted through numbered slots,
 * saved as PNG files and applied to every renderer in `body`.
 */
using UnityEngine;
using System.Collections;
using System.IO;

[System.Serializable]
public class AdditionGroup {
	/// <summary>
	/// For slot 1, the number of owned boosters, saved under "amountProtective".
	/// </summary>
	public int additionInt;
	/// <summary>
	/// For slot 1, how long Fire1 has been held on PC; for slot 2, the magnet duration in seconds,
	/// saved under "magnetTime".
	/// </summary>
	public float additionFloat;
	/// <summary>
	/// Set true by Addition or StartPaidProtect. Update and GameOver read it to skip booster
	/// activation, ignore game over, or pick the magnet run animation.
	/// </summary>
	public bool additionStat;
	/// <summary>
	/// Activated by Addition and sent "Go". GameOver sends the magnet's object "Disactivate".
	/// </summary>
	public GameObject additionObject;
	public AnimationClip additionAnim;
	/// <summary>
	/// For slot 2, set by the magnet shop from the current duration before each purchase.
	/// </summary>
	public float upgradePrice;
}

[System.Serializable]
public class runner : MonoBehaviour {
	public float speed;                                                                     //Скорость персонажа
	/// <summary>
	/// Speed gained per second while running. StartGame sets 0.05 for a new run and 0.1 after a
	/// revival.
	/// </summary>
	public float boost;                                                                     //Показывает насколько будет увиличиваться скорость
	/// <summary>
	/// Update slides the runner's x toward this value at 5 units per second and clamps it to the
	/// -2..2 range.
	/// </summary>
	public int posStat;                                                                     //Сторона персонажа (-2,-1,0,1,2)
	/// <summary>
	/// Horizontal and vertical input, refreshed every game frame from the axes or the touch pad.
	/// </summary>
	float tr;	float tr2;		                                                            //Ось движения
	/// <summary>
	/// Lets one lane change happen per press. A lane change clears it; the keyboard re-arms it only
	/// when the horizontal axis returns to 0, the touch pad on the next frame.
	/// </summary>
	bool trStat;	                                                                        //Переменная, которая при условии (trStat) будет переключать стороны
	/// <summary>
	/// Seconds since the last lane change; another change needs more than 0.3.
	/// </summary>
	float timetr;	                                                                        //Задержка для переключения сторон
	/// <summary>
	/// Seconds since the last jump; another jump needs more than 0.8.
	/// </summary>
	float timej;	                                                                        //Чтоб не запрыгивал на новый блок
	/// <summary>
	/// Example: at speed 5 the pitch becomes 5 × 0.6 = 3.0.
	/// </summary>
	public float audioCoof = 0.6f;                                                          //Коофициент для повышения (pitch) музыкальной дорожки
	/// <summary>
	/// jump is true whenever the runner's y is above 0.3.
	/// </summary>
	public bool game;    public bool jump;                                                  //Переменные состояния игры (или уже проиграл, не начало, не прыжок)
	/// <summary>
	/// catchAnon is true during FixJump's one-second catch, which slows the runner in Update.
	/// FixJumpFalse resets catchTime.
	/// </summary>
	public bool catchAnon;	public float catchTime;
	public AdditionGroup[] additionGroup;	
	/// <summary>
	/// The last power-up object activated by Addition.
	/// </summary>
	GameObject addition;
	/// <summary>
	/// Set true when vertical velocity is above 0.2 or below -1.2. It is cleared once velocity
	/// returns into that band, and jumping is blocked while it is true.
	/// </summary>
	bool air;                                                                               //Точно не знаю, но что-то связанное с анимацией, clung тоже что-то связанное с анимацией
	/// <summary>
	/// rCont receives GameOver and holds the shared coin total (lulz), record, score and revival
	/// flow.
	/// </summary>
	public GameObject Cont;		public runnerCont rCont;
	bool mainMenu = true;	bool otherLevelBuy;		bool settingMenu;		bool shopMenu;		bool magnetShop;		bool donateMenu; bool aboutMenu; bool customSkin; bool oldSkins; bool loadingScreen; bool musicSelect; bool copyright;
	public Vector3 shopCamPos = new Vector3(1.2f, -2.8f, -3.8f);                            //Позиция камеры для shop
	public Vector3 shopCamRot = new Vector3(18, -8, 0);                                     //Поворот камеры для shop
	public GUISkin skin;    public Texture logo;	                                                //Шкура и на чем отрисовать логотип
	/// <summary>
	/// While revivaling, the music pitch rises toward 0.8 instead of fading, and StartGame uses the
	/// faster boost. Once revival is true, the results screen hides the revive button.
	/// </summary>
	public bool revivaling;	public bool revival;		                                    //Состояния возраждения, включается при рекламе и респавне
	/// <summary>
	/// Clung sets clung for one second and Roll sets roll. Update clears both when the current
	/// animation stops playing.
	/// </summary>
	bool clung;	public bool roll;	public Joystick moveTouchPad;	                            //Показывает повис ли на бетоне, или просто блок пробил, включается только при коли с блоком, и при респавне. Состояние от тача, чтоб закрыть
	/// <summary>
	/// FixJump disables both colliders, and Roll disables belly, until the state ends.
	/// </summary>
	public BoxCollider hip;	public BoxCollider belly;	                                    //Коллайдер попы и живота, нужны для сползания
	/// <summary>
	/// Scratch values used by Update: [0] = |x|, [1] = |posStat|, [2] = ||x| − |posStat||, [3] =
	/// |tr|, [4] = |tr2|. The array needs at least five entries.
	/// </summary>
	public float[] modules;                                                                 //Различные переменные, будь осторожен
	/// <summary>
	/// Filled in Start, so Update depends on Start having run first.
	/// </summary>
	Transform cashedTransform;	Rigidbody cashedRigidbody;	Animation cashedAnimation;	AudioSource cashedAudioSource;  //Кешированные компоненты
	float deltaTime;	                                                                        //Кешированный deltaTime
	
	/// <summary>
	/// Coin counter component whose lulz is kept equal to rCont.lulz on every purchase. Menus
	/// enable it while the shop, skin or donate screens are open.
	/// </summary>
	money mComp;
	public bool buttonCont;                                                                 //Состояние управления (ПК или телефоны)
	public GameObject cameraMain; 	                                                                //Главная камера
	public AudioSource shopSound;
	public AudioClip[] shopSounds;                                                          //Звуки покупок
	//Vungle
	public Texture adButton;	bool adStat;
	public AudioClip[] music;                                                               //Играющая музыка
	/// <summary>
	/// Index into skins. 0 is the default texture and 1 upward are custom slots; saved under
	/// "currentSkin".
	/// </summary>
	public int cSlotSkin;                                                                   //Номер слота установленного персонажа
	public string url;                                                                      //Ссылка на новый скин
	/// <summary>
	/// Slot 0 holds the default texture. Slots from 1 are filled from CustomSkin{i}.png files or by
	/// downloads.
	/// </summary>
	public Texture[] skins;	                                                                //Пять слотов скинов
	/// <summary>
	/// Parallel to skins and at least as long. Only slots marked true get a Del button in the skin
	/// list and are shifted by LoadSkin.
	/// </summary>
	public bool[] skinLoad;                                                                 //Состояния, чтоб потом во всем этом можно()было разобраться
	/// <summary>
	/// transparency is saved under "transparency". LoadSkin sets skinError on a failed download,
	/// and InstallSkin reads and clears it.
	/// </summary>
	bool transparency;	bool skinError;	                                                        //Состояние шейдера 'Transparent', ошибки при загрузке скина, чтобы выдать их
	/// <summary>
	/// Every renderer here gets the skin texture and shader.
	/// </summary>
	public Renderer[] body;                                                                 //Тело...

	/// <summary>
	/// Each array must be at least as long as cText, because Start copies them index by index.
	/// </summary>
	public string[] textsRu;	public string[] textsEng;                                       //Языки
	/// <summary>
	/// OnGUI reads indices 0 to 26.
	/// </summary>
	public string[] cText;	                                                                //Текст
	/// <summary>
	/// Provides fontSize for the skin fonts and windowSize, the top offset of the skin and music
	/// panels.
	/// </summary>
	public GuiSize guiS;                                                                    //Размеры и шрифты, которые будут изменяться для подгона гуя под все телефоны и планшеты
	/// <summary>
	/// Restores saved state. Missing keys come back as 0, except volume, which defaults to 1.
	/// </summary>
	public void Start () {
		AudioListener.volume = PlayerPrefs.GetFloat ("volume", 1);                          //AudioListener.volume= Громкость всех звуков в двигле
		// Index of the chosen track; 0 when nothing was saved.
		audio.clip = music [PlayerPrefs.GetInt ("musicSelect")];                            //Выбранная музыкальная дорожка
		//Здесь присваивается аддитивным переменным значения
		additionGroup [1].additionInt = PlayerPrefs.GetInt ("amountProtective");
		// A stored value of 0 means no magnet duration was ever saved, so the starting 5 seconds
		// is used and written back.
		additionGroup [2].additionFloat = PlayerPrefs.GetFloat ("magnetTime");
		cSlotSkin = PlayerPrefs.GetInt ("currentSkin");                                     //Присваивается слот персонажа
		if (additionGroup [2].additionFloat == 0) {                                         //Если первый запуск магнита, то тоже присвоить его значение
			additionGroup [2].additionFloat = 5;                                            //Присваивается в переменную
			PlayerPrefs.SetFloat ("magnetTime", 5);                                         //Заносится как точка сохранения, такой хитроумный метод для телефонов и тд и тп
		}
		cashedTransform = transform; cashedAnimation = animation;                           //Присваиваются кешированные значения
		cashedAudioSource = audio; cashedRigidbody = rigidbody; 
		mComp = GetComponent(typeof(money)) as money;	                                    //Присваивается компонент
		// Russian, Belarusian and Ukrainian systems get the Russian strings; any other language
		// gets English.
		if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian || Application.systemLanguage == SystemLanguage.Ukrainian) {	//Если язык системы такой и такой, то
			for (int i = 0; i < cText.Length; i++)	cText [i]=textsRu [i];							//Присваивается значение всех русских строк в текст
		} else {																						//Иначе, т.е. другой язык, то
			for (int i = 0; i < cText.Length; i++)	cText [i]=textsEng [i];							//Присваивается значение всех английских строк в текст
		}
		// Only the editor and the web player use keyboard axes; other platforms read moveTouchPad.
		if (Application.isEditor || Application.isWebPlayer) buttonCont = true;		//Если игра играется не на телефоне, то присваивается управления кнопок
		if (PlayerPrefs.GetInt ("transparency") == 1) transparency = true;			//Загрузка шейдера
		// Starts at 1 so slot 0 keeps its default texture. A slot without a file stays unchanged.
		for (int i = 1; i < skins.Length; i++) {									//Цикл пяти слотов скинов
			string path = Application.persistentDataPath + "/" + "CustomSkin" + i + ".png";	//Путь для загрузки скина
			if (File.Exists(path)) {												//Если слот не пуст
				Texture2D texture = null;										    //Замутили текстуру
				byte[] imageData = null;                                            //Замутили массив байт
				imageData = File.ReadAllBytes(path);                                //Загрузили массив из файла
				// The 1×1 texture is only a holder: LoadImage resizes it to the PNG's real size.
				texture = new Texture2D(1, 1);                                      //Сделали текстуру из пикселя
				texture.LoadImage(imageData);                                       //И массив привязали к текстуре
				skins[i]=texture;                                                   //Присвоили слоту текстуру
				skinLoad[i]=true;                                                   //Присвоили слоту, что успешно загрузили скин
			}
		}
		// If the saved slot has no texture, no skin is applied and the renderers keep their
		// current materials.
		if (skins [cSlotSkin] != null) {                                            //Если текущий слот не пустой
			if (transparency) SetSkin (skins[cSlotSkin] as Texture2D, true);        //Если сейдер выставлен transparento, то обновиться до прозрачности
			else SetSkin (skins[cSlotSkin] as Texture2D, false);                    //Иначе, до обычности
		}
	}
	
	/// <summary>
	/// Runs one step of the run while game is true; otherwise it only fades or restores the music.
	/// </summary>
	public void Update () {                                                         //Обновление
		// Polled every frame so the menus always see current ad availability.
		adStat = VungleAndroid.isVideoAvailable();

		deltaTime = Time.deltaTime;	                                                //Дельта времени...
		//Здесь шрифты и изменение скорости последнего кадра
		skin.button.fontSize = (int)(guiS.fontSize * 0.6f);
		skin.label.fontSize = (int)(guiS.fontSize * 0.6f);
		if (game) {
			// Moves forward along z by speed units per second. At speed 5 and 60 fps that is about
			// 0.083 per frame.
			cashedTransform.position = new Vector3(cashedTransform.position.x, cashedTransform.position.y, cashedTransform.position.z + speed * deltaTime);
			//Если управление на PC, то
			if (buttonCont) {
				// Holding a direction key keeps tr nonzero, so trStat stays false and the press
				// moves only one lane.
				tr = Input.GetAxis ("Horizontal"); tr2 = Input.GetAxis ("Vertical");                    //Присваивается ось кнопкам keyPress
				if (!trStat && tr == 0) trStat = true;                                                  //Если состояние false, и машинка не едет влево и вправо, то true
			} else {
				// The touch path re-arms trStat every frame, so only the 0.3 s timetr limit spaces
				// repeated lane changes.
				tr = moveTouchPad.position.x; tr2 = this.moveTouchPad.position.y;                       //Иначе, присваивается с помощью тачы например
				if (!trStat) trStat = true;                                                             //Если состояние false, то true
			}
			//Если не state Catch и clung, то
			if (!catchAnon && !clung) { if (!(speed >= 8)) speed += boost*deltaTime; cashedAnimation ["run"].speed = speed * 0.25f; } //Увиличение скорости и сброс скорости в id run, что будут одинаковую скорость потока анимации
			else if (!(speed <= 4)) { speed -= boost*deltaTime*50; cashedAnimation ["run"].speed = speed * 0.25f; }                //Иначе, то уменьшать скорость со множителем
				//Если addition protect=false и rCont.addition=false и !скорость <= 0 и additionInt > 0 
				if (!additionGroup [1].additionStat && !rCont.addition && !(speed <= 0) && additionGroup [1].additionInt > 0) {  //Protective
					if (!buttonCont) {                                                                                  //Если управление мобильное
						if (moveTouchPad.tapCount >= 4) StartPaidProtect();                                             //Если количество нажатий >= 4, то запустить бустер
					} else {                                                                                            //Иначе, ПК - версия
						if (Input.GetButton ("Fire1")) additionGroup [1].additionFloat += deltaTime;                    //Если кнопка зажата, то additionFloat+=deltaTime
						if (Input.GetButtonDown ("Fire1")) additionGroup [1].additionFloat = 0;                         //Если кнопка нажата, то additionFloat = 0
						if (additionGroup [1].additionFloat > 0.8f) StartPaidProtect();                                 //Если additionFloat > 0.8, то StartPaidProtect
					}
				}
			
			cashedAudioSource.pitch = speed * audioCoof;                                                                //Присваиваем pitch аудиоисточника speed * audioCoof
			
				// A jump needs more than 0.8 s since the last one, not being in air, positive
				// speed, tr2 above 0.15 and tr2 greater than tr. It sets upward velocity to 5 and
				// restarts the timer.
				timej += deltaTime;                //fps
				if (!(timej <= 0.8f) && !air && !(speed <= 0) && !(tr2 <= 0.15f) && !(tr2 <= tr)) { cashedRigidbody.velocity = new Vector3(cashedRigidbody.velocity.x, 5f, cashedRigidbody.velocity.z); timej=0; }//СПРЫГНУТЬ К ЧЕРТЯМ ПАПЯТЬ
			timetr += deltaTime;             //fps
				// The runner animation is chosen from vertical velocity: above 0.2 or below -1.2
				// plays "fall", and inside that band plays "run" or "magnetRun" at the run rate.
				// Speed exactly 0 plays "idle".
				if (!catchAnon && !clung && !roll) {
					if (!(speed <= 0)) {
						if (!(cashedRigidbody.velocity.y <= 0.2f)) { cashedAnimation.CrossFade ("fall", 0.5f); air = true; }
						if (!(cashedRigidbody.velocity.y >= -1.2f)) { cashedAnimation.CrossFade ("fall", 0.5f); air = true; }
						if (!(cashedRigidbody.velocity.y >= 0.2f))
						if (!(cashedRigidbody.velocity.y <= -1.2f)) {
							if (!additionGroup [2].additionStat) cashedAnimation.CrossFade ("run", 0.2f);
							else {
								cashedAnimation.CrossFade ("magnetRun", 0.3f);
								cashedAnimation ["magnetRun"].speed = cashedAnimation ["run"].speed;
							}
							air = false;
						}
					} else if (speed == 0) cashedAnimation.CrossFade ("idle", 0.2f);
				} else if (!cashedAnimation.isPlaying) { clung = false; roll=false; cashedAnimation.CrossFade("run", 0.2f); FixJumpFalse(); }
				// Magnitudes of the axes, so horizontal and vertical input can be compared.
				if (!(tr >= 0)) modules [3] = -tr;  else modules [3] = tr;
				if (!(tr2 >= 0)) modules [4] = -tr2; else modules [4] = tr2;
				
				// A lane change needs positive speed, an armed trStat, horizontal magnitude
				// greater than vertical, and more than 0.3 s since the last change. Below -0.1
				// moves left and above 0.1 moves right, within -2..2.
				if (!(speed <= 0) && trStat)
				if (!(modules[3] <= modules[4]) && !(timetr <= 0.3f) ) {
					//LEFT
					if (!(tr >= -0.1f)) { if (posStat > -2) { posStat--; timetr=0; trStat = false;  } }
					//RIGHT
					if (!(tr <= 0.1f)) { if (posStat < 2) { posStat++; timetr=0; trStat = false;  } }
				}
				// A roll starts when vertical magnitude exceeds horizontal and tr2 is below -0.2,
				// unless a roll is already playing.
				if (!(speed <= 0)) {
					if (!(modules [4] <= modules [3])) {
						if (!(tr2 >= -0.2f)) { if (!roll) StartCoroutine(Roll()); }
					}
				}
				if (!(cashedTransform.position.y <= 0.3f)) jump = true; else jump = false;
					// Slides x toward posStat at 5 units per second.
					if (!(cashedTransform.position.x <= posStat)) cashedTransform.position = new Vector3(cashedTransform.position.x - deltaTime * 5, cashedTransform.position.y, cashedTransform.position.z);
					else if (!(cashedTransform.position.x >= posStat)) cashedTransform.position = new Vector3(cashedTransform.position.x + deltaTime * 5, cashedTransform.position.y, cashedTransform.position.z);
					// Example: x = 0.95 with posStat = 1 gives modules[2] = 0.05. At 60 fps one
					// step is about 0.083, so x snaps to exactly 1 instead of overshooting.
					if (!(cashedTransform.position.x >= 0)) modules [0] = -cashedTransform.position.x; else modules[0] = cashedTransform.position.x;
					if (posStat < 0) modules [1] = -posStat; else modules[1] = posStat;
					if (!(modules[0] - modules[1] >= 0)) modules [2] = -(modules [0] - modules [1]); else modules[2] = modules[0] - modules[1];
				
					if (!(modules[2] >= deltaTime*5)) { cashedTransform.position = new Vector3(posStat, cashedTransform.position.y, cashedTransform.position.z); }
					// The run ends on falling below y = -5, or when speed is positive but under
					// 4.5; Kill and long slowdowns end it this way.
					if (cashedTransform.position.y < -5 || !(speed >= 4.5f) && !(speed <= 0)) GameOver();
					} else if (!game) {
					// After a run, pitch drops by 1 per second and the music pauses once pitch is
					// at or below 0.1. During a revival, pitch climbs back to 0.8 instead.
					if (!revivaling) {
						if (!(cashedAudioSource.pitch <= 0.1f)) cashedAudioSource.pitch = cashedAudioSource.pitch - deltaTime;
						if (!(cashedAudioSource.pitch >= 0.1f)) cashedAudioSource.Pause();
					}
					if (revivaling) { if (!(cashedAudioSource.pitch >= 0.8f)) cashedAudioSource.pitch = cashedAudioSource.pitch + deltaTime; }
					}
		
	}
	/// <summary>
	/// Begins or resumes a run. Setting speed to 5 moves OnGUI out of the menu branch. A revival
	/// keeps mComp as it is; a new run enables it and zeroes its count.
	/// </summary>
	public void StartGame () {

		moveTouchPad.ResetSize();
		roll = false;
		// Rotates the character back to zero rotation over one second using iTween.
		iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 1);
		game = true;
		speed = 5;
		animation ["run"].speed = 1;
		audio.pitch = 0.8f;
		// Playback is restarted only when needed, so music paused after a run resumes here.
		if (!audio.isPlaying) audio.Play();
		if (revivaling)
			boost = 0.1f;
		else {
				boost = 0.05f;
				mComp.enabled = true;
				mComp.lulz = 0;
			}
	}
	/// <summary>
	/// Ends the run unless a protective booster is active and the runner is still at or above y =
	/// -5. Falling below that always ends it.
	/// </summary>
	public void GameOver () {
		if (additionGroup [1].additionStat) if (this.cashedTransform.position.y >= -5) return;
		// The magnet object is told to deactivate; additionStat is not changed here.
		if (additionGroup [2].additionStat) additionGroup [2].additionObject.SendMessage ("Disactivate");
		game = false;
		// Above speed 5 the "die" clip plays; between 0 and 5, "catchFull". Then rCont takes over
		// the end of the run.
		if (!(speed <= 5)) animation.CrossFade ("die", 1);
			else if (!(speed <= 0))animation.CrossFade ("catchFull", 0.2f);
		rCont.GameOver ();
	}

	/// <summary>
	/// Rolls for the length of "rollRun" minus two frames, with the belly collider off so the
	/// runner can pass under obstacles.
	/// </summary>
	public IEnumerator Roll () {
		roll = true;
		belly.enabled = false;
		animation.CrossFade ("rollRun", 0.2f);
		// Waiting slightly less than the clip length clears roll before the clip ends, before
		// Update's "not playing" branch would do it.
		yield return new WaitForSeconds (cashedAnimation ["rollRun"].length-Time.deltaTime*2);
		roll = false;
		belly.enabled = true;
		if (game)
		animation.CrossFade ("run", 0.2f);
	}
	/// <summary>
	/// Starts a one-second catch only without a protective booster, during a run, above speed 4.
	/// </summary>
	public IEnumerator FixJump () {
		if (!additionGroup [1].additionStat && (game && !(speed <= 4))) {
			animation.CrossFade ("catch", 0.2f);
			hip.enabled = false;    belly.enabled = false;
			// Zeroes vertical velocity and turns off both colliders so the runner hangs in place
			// while Update lowers its speed.
			rigidbody.velocity = new Vector3 (rigidbody.velocity.x, 0, rigidbody.velocity.z);
			catchAnon = true;
			yield return new WaitForSeconds (1);
			FixJumpFalse ();
		}
	}
	/// <summary>
	/// Restores the colliders and ends the catch. Called after the one-second wait or when Update
	/// sees the clip has stopped.
	/// </summary>
	public void FixJumpFalse () {
		catchAnon = false;
		catchTime = 0;
		hip.enabled = true;    belly.enabled = true; 
	}
	/// <summary>
	/// Same guard as FixJump, but only plays "clungRun" at the current run rate and sets clung for
	/// one second; colliders stay on.
	/// </summary>
	public IEnumerator Clung () {
		if (!additionGroup [1].additionStat && (game && !(speed <= 4))) {
			animation.CrossFade ("clungRun", 0.2f);
			animation ["clungRun"].speed = animation ["run"].speed;
			clung = true;
			yield return new WaitForSeconds (1);
			clung = false;
		}
	}
	//Управления дополнений
	public void Addition (int v) {
		// Activates power-up v, marks it active and sends its object "Go". Setting rCont.addition
		// blocks booster activation in Update.
		addition = additionGroup [v].additionObject;
		addition.SetActive (true);
		additionGroup [v].additionStat = true;
		addition.SendMessage ("Go");
		if (additionGroup [v].additionAnim != null)
		animation.CrossFade (additionGroup [v].additionAnim.name, 1);
		rCont.addition = true;
	}
	/// <summary>
	/// Spends one protective booster. Zeroing the hold timer stops Update from firing it again, and
	/// the new count is saved.
	/// </summary>
	public void StartPaidProtect () {
		additionGroup [1].additionStat = true;
		rCont.ProtectAdd (150);
		additionGroup [1].additionFloat = 0;
		additionGroup [1].additionInt--;
		PlayerPrefs.SetInt ("amountProtective", additionGroup [1].additionInt);
	}
	//GUI
	public void OnGUI () {
		// OnGUI runs several times per frame; each call draws at most one menu panel.
		GUI.skin = skin;

		// The menu branch draws only while game is true and speed is exactly 0.
		if (game && speed == 0) {
			if (mainMenu) {
				GUI.Label (new Rect (0, 0, Screen.width, Screen.height * 0.16f), logo);
				// Play calls StartGame, which sets speed to 5 so this branch stops drawing.
				if (GUI.Button (new Rect (Screen.width * 0.335f, Screen.height * 0.5f - Screen.height * 0.25f, Screen.width * 0.33f, Screen.height * 0.25f), cText[0])) StartGame ();
				if (GUI.Button (new Rect (Screen.width * 0.335f, Screen.height * 0.5f, Screen.width * 0.33f, Screen.height * 0.25f), cText[1])) {
					// Opening the shop copies the shared coin count into mComp for display.
					mainMenu = false; settingMenu = false; shopMenu = true; mComp.enabled = true; mComp.lulz = rCont.lulz;
					}
				if (GUI.Button (new Rect (Screen.width * 0.67f, Screen.height * 0.625f, Screen.width * 0.33f, Screen.height * 0.125f), "Rate Google Play, bro :3")) Application.OpenURL("market://details?id=com.example.MineRunner");
				if (GUI.Button (new Rect (0, Screen.height * 0.625f, Screen.width * 0.33f, Screen.height * 0.125f), cText[17])) { mainMenu = false; customSkin = true; mComp.enabled = true; mComp.lulz = rCont.lulz; }
				if (GUI.Button (new Rect (Screen.width * 0.67f, Screen.height * 0.775f, Screen.width * 0.33f, Screen.height * 0.125f), cText[2])) Application.Quit();
				if (GUI.Button (new Rect (Screen.width * 0.33f, Screen.height * 0.775f, Screen.width * 0.34f, Screen.height * 0.125f), "Music")) { musicSelect = true; copyright = true; mainMenu=false; }
				if (GUI.Button (new Rect (0, Screen.height * 0.775f , Screen.width * 0.33f, Screen.height * 0.125f), cText[3])) { mainMenu = false; settingMenu = true; }
			} else if (settingMenu) {
				if (GUI.Button (new Rect (0, Screen.height * 0.65f, Screen.width, Screen.height * 0.125f), cText[4])) { aboutMenu = true; settingMenu = false; copyright = true; }
				// Reloads scene 0.
				if (GUI.Button (new Rect (Screen.width * 0.66f, Screen.height * 0.775f, Screen.width * 0.34f, Screen.height * 0.125f), cText[5])) Application.LoadLevel(0);
				if (AudioListener.volume > 0) {
					// Muting and unmuting both save the volume, and Start restores it.
					if(GUI.Button (new Rect (Screen.width * 0.33f, Screen.height * 0.775f, Screen.width * 0.33f, Screen.height * 0.125f), cText[6])){ AudioListener.volume = 0; PlayerPrefs.SetFloat("volume", 0); }
				} else if(GUI.Button (new Rect (Screen.width * 0.33f, Screen.height * 0.775f, Screen.width * 0.33f, Screen.height * 0.125f), cText[7])){ AudioListener.volume = 1; PlayerPrefs.SetFloat("volume", 1); }
				// Cycles optimizationCont 0 → 1 → 2 → 0 and saves it. Level 1 shows four
				// explanation lines and level 2 shows six.
				if (GUI.Button (new Rect (0, Screen.height * 0.5f, Screen.width, Screen.height * 0.125f), cText[8] + rCont.optimizationCont)) { if (rCont.optimizationCont < 2) rCont.optimizationCont++; else rCont.optimizationCont=0; PlayerPrefs.SetInt("optimizationCont", rCont.optimizationCont); }
				if (rCont.optimizationCont > 0) {
					GUI.Box (new Rect (0, 0, Screen.width, Screen.height * 0.48f), string.Empty);
					GUI.Label (new Rect (0, Screen.height * 0.02f, Screen.width, Screen.height * 0.2f), cText[9]);
					GUI.Label (new Rect (0, Screen.height * 0.08f, Screen.width, Screen.height * 0.2f), cText[10]);
					GUI.Label (new Rect (0, Screen.height * 0.16f, Screen.width, Screen.height * 0.2f), cText[11]);
					GUI.Label (new Rect (0, Screen.height * 0.25f, Screen.width, Screen.height * 0.2f), cText[12]);
					if (rCont.optimizationCont == 2) {
						GUI.Label (new Rect (0, Screen.height * 0.33f, Screen.width, Screen.height * 0.2f), cText[13]);
						GUI.Label (new Rect (0, Screen.height * 0.41f, Screen.width, Screen.height * 0.2f), cText[14]);
					}
				}
				if (GUI.Button (new Rect (0, Screen.height * 0.775f, Screen.width * 0.33f, Screen.height * 0.125f), cText[15])) { mainMenu = true; settingMenu = false; }
			} else if (shopMenu) {
				if (GUI.Button (new Rect (0, Screen.height * 0.525f, Screen.width, Screen.height * 0.125f), cText[16])) {
					// Buying a booster needs more than 500 coins. The cost is taken from both
					// rCont and mComp and saved from mComp. Otherwise the second shop sound plays
					// and, if an ad is ready, the donate menu opens.
					if (rCont.lulz > 500) {
						rCont.lulz -= 500;
						mComp.lulz -= 500; additionGroup [1].additionInt++;
						PlayerPrefs.SetInt ("amountProtective", additionGroup [1].additionInt);
						PlayerPrefs.SetInt ("lulz", mComp.lulz);
						shopSound.clip = shopSounds[0];
					} else {
						shopSound.clip = shopSounds[1];
						if (adStat) { donateMenu = true; shopMenu = false; }
					}
					shopSound.Play ();
				}
				if (GUI.Button (new Rect (0, Screen.height * 0.65f, Screen.width, Screen.height * 0.125f), cText[20])) { magnetShop = true; shopMenu = false; }
				if (GUI.Button (new Rect (0, Screen.height * 0.775f, Screen.width * 0.33f, Screen.height * 0.125f), cText[15])) { mainMenu = true; shopMenu = false; mComp.enabled = false; }
			} else if (loadingScreen) {
				GUI.Box (new Rect (0, guiS.windowSize, Screen.width, Screen.height * 0.4f), string.Empty);
				GUI.Label (new Rect (0, guiS.windowSize+Screen.height * 0.2f, Screen.width, Screen.height * 0.2f),"Loading...");
			} else if (customSkin) {
				if (!oldSkins) {
					GUI.Box (new Rect (0, guiS.windowSize, Screen.width, Screen.height * 0.4f), string.Empty);
					GUI.Label (new Rect (0, guiS.windowSize+Screen.height * 0.025f, Screen.width, Screen.height * 0.2f), "Paste link to skin:");
					// The skin URL field allows at most 200 characters.
					url = GUI.TextArea(new Rect(Screen.width*0.1f, guiS.windowSize+Screen.height*0.1f, Screen.width*0.8f, Screen.height*0.2f), url, 200);
					// Toggles the shader on all body renderers; SetShader saves the choice.
					if (GUI.Button (new Rect (0, guiS.windowSize+Screen.height * 0.40f, Screen.width, Screen.height * 0.125f), "Transparency: " + transparency)) { transparency = !transparency; SetShader(transparency); }
					if (GUI.Button (new Rect (0, guiS.windowSize+Screen.height * 0.50f, Screen.width, Screen.height * 0.125f), "Install (1000 coin)")) StartCoroutine (InstallSkin());
					// Reset returns to slot 0 with the opaque shader.
					if (GUI.Button (new Rect (Screen.width * 0.66f, Screen.height*0.775f, Screen.width*0.34f, Screen.height*0.125f), "Reset")) { customSkin = false; mainMenu = true; mComp.enabled = false; ResetSkin(); }
					if (GUI.Button (new Rect (0, Screen.height*0.775f, Screen.width*0.33f, Screen.height*0.125f), cText[15])) { mainMenu = true; customSkin = false; mComp.enabled = false; }
					if (GUI.Button (new Rect (Screen.width * 0.33f, Screen.height * 0.775f, Screen.width * 0.33f, Screen.height * 0.125f), "Old Skins")) oldSkins = true;
				} else {
					// Each custom slot gets one row, 12.5% of screen height tall. The current slot
					// shows "Installed", empty slots show "Null", and other slots show a preview,
					// Install, and Del if loaded.
					for (int i = 1; i < skins.Length; i++) {
						if (skins [i] != null) {
							if (cSlotSkin != i) {
								GUI.DrawTexture (new Rect (0, guiS.windowSize + Screen.height * 0.125f * (i - 1), Screen.height * 0.125f, Screen.height * 0.125f), skins [i], ScaleMode.StretchToFill, false, 10f);
								// Install always applies the transparent shader, whatever the
								// transparency toggle says.
								if (GUI.Button (new Rect (Screen.height * 0.125f, guiS.windowSize + Screen.height * 0.125f * (i - 1), Screen.width - Screen.height * 0.25f, Screen.height * 0.125f), "Install")) { cSlotSkin = i; PlayerPrefs.SetInt ("currentSkin", cSlotSkin); SetSkin (skins [i] as Texture2D, true); }
								// Deletes the slot's file, clears its texture, and falls back to
								// slot 0 if it was in use.
								if (skinLoad [i])                                                           if (GUI.Button (new Rect (Screen.width - Screen.height * 0.125f, guiS.windowSize + Screen.height * 0.125f * (i - 1), Screen.height * 0.125f, Screen.height * 0.125f), "Del")) { File.Delete (Application.persistentDataPath + "/" + "CustomSkin" + i + ".png"); skins [i] = null; if (cSlotSkin == i) ResetSkin (); }
							} else                                                                          if (GUI.Button (new Rect (0, guiS.windowSize + Screen.height * 0.125f * (i - 1), Screen.width, Screen.height * 0.125f), "Installed")) { }
						} else                                                          if (GUI.Button (new Rect (0, guiS.windowSize + Screen.height * 0.125f * (i - 1), Screen.width, Screen.height * 0.125f), "Null")) { }
					}
					if (GUI.Button (new Rect (0, Screen.height*0.775f, Screen.width*0.33f, Screen.height*0.125f), cText[15])) oldSkins=false;
				}
			} else if (magnetShop) {
				// Upgrades stop at 30 seconds. The price doubles with each 5-second step: 5 →
				// 1000, 10 → 2000, up to 25 → 16000.
				if (additionGroup [2].additionFloat < 30) {
					if (additionGroup [2].additionFloat == 5) additionGroup [2].upgradePrice = 1000;                //Присваивание 
					if (additionGroup [2].additionFloat == 10) additionGroup [2].upgradePrice = 2000;               //цен  
					if (additionGroup [2].additionFloat == 15) additionGroup [2].upgradePrice = 4000;               //за  
					if (additionGroup [2].additionFloat == 20) additionGroup [2].upgradePrice = 8000;               //улучшения    
					if (additionGroup [2].additionFloat == 25) additionGroup [2].upgradePrice = 16000;              //магнита
					// Shows the current duration and the 5 seconds a purchase adds.
					GUI.Label (new Rect (0, Screen.height * 0.55f, Screen.width, Screen.height * 0.125f), cText[21]+additionGroup [2].additionFloat + " + 5");
					if (GUI.Button (new Rect (0, Screen.height * 0.65f, Screen.width, Screen.height * 0.125f), cText[18] + additionGroup [2].upgradePrice + cText[19])) {
						// Needs more coins than the price. It deducts from both counters and saves
						// the new duration and coin count.
						if (rCont.lulz > additionGroup [2].upgradePrice) {
							rCont.lulz -= (int) additionGroup[2].upgradePrice;
							mComp.lulz -= (int)additionGroup [2].upgradePrice;
							additionGroup [2].additionFloat += 5;
							PlayerPrefs.SetFloat ("magnetTime", additionGroup [2].additionFloat);
							PlayerPrefs.SetInt ("lulz", mComp.lulz);
							shopSound.clip=shopSounds[0]; //Что-то типа:)
						} else {
							shopSound.clip=shopSounds[1];
							if(adStat) {donateMenu=true; magnetShop=false;}
						}
						shopSound.Play ();
					}
				}
				if (GUI.Button (new Rect (0, Screen.height*0.775f, Screen.width*0.33f, Screen.height*0.125f), cText[15])) { shopMenu = true; magnetShop=false; }
			} else if (musicSelect) {
				GUI.Label (new Rect (0, Screen.height * 0.0625f, Screen.width, Screen.height * 0.125f), "Music");
				for (int i = 0; i < music.Length; i++)
					if (GUI.Button (new Rect (0, guiS.windowSize + Screen.height * 0.125f * i, Screen.width, Screen.height * 0.125f),music[i].name+string.Empty)) { audio.clip = music[i]; PlayerPrefs.SetInt("musicSelect", i); AudioListener.volume = 1; PlayerPrefs.SetFloat("volume", 1); }
				// Opens the store page for the soundtrack.
				if (GUI.Button (new Rect (Screen.width * 0.33f, Screen.height*0.775f, Screen.width*0.67f, Screen.height*0.125f), "Buy songs")) {
					Application.OpenURL ("https://play.google.com/store/music/album/C418_Minecraft_Volume_Alpha?id=Bqp3qxmhaptotal5qblrf5l74fm");
				}
				if (GUI.Button (new Rect (0, Screen.height*0.775f, Screen.width*0.33f, Screen.height*0.125f), "Back")) { mainMenu = true; musicSelect=false; copyright=false; }
			} else if (donateMenu) {
				if (adStat)
				if (GUI.Button(new Rect(Screen.width*0.5f-Screen.height*0.25f, Screen.height*0.5f-Screen.height*0.25f, Screen.height*0.5f, Screen.height*0.25f),adButton)) { VungleAndroid.displayAdvert(); rCont.lulz += 100; mComp.lulz += 100; PlayerPrefs.SetInt("lulz", mComp.lulz); }
				if (GUI.Button (new Rect (0, Screen.height*0.775f, Screen.width*0.33f, Screen.height*0.125f), cText[15])) { mainMenu = true; donateMenu=false; mComp.enabled = false; }
			} else if (aboutMenu) {
				// Each button opens an external page.
				if (GUI.Button (new Rect (0, 0, Screen.width, Screen.height*0.125f), "My site")) {
					Application.OpenURL ("http://maker-site.example/");
				}
				if (GUI.Button (new Rect (0, Screen.height*0.125f, Screen.width, Screen.height*0.125f), "My Blog")) {
					Application.OpenURL ("http://maker-blog.example/");
				}
				if (GUI.Button (new Rect (0, Screen.height*0.25f, Screen.width, Screen.height*0.125f), "YouTube")) {
					Application.OpenURL ("http://youtube.com/user/exampleuser");
				}
				if (GUI.Button (new Rect (0, Screen.height*0.375f, Screen.width*0.5f, Screen.height*0.125f), "VK")) {
					Application.OpenURL ("https://vk.com/example_lab");
				}
				if (GUI.Button (new Rect (Screen.width*0.5f, Screen.height*0.375f, Screen.width*0.5f, Screen.height*0.125f), "Twitter")) {
					Application.OpenURL ("https://twitter.com/exampleuser");
				}
				if (GUI.Button (new Rect (0, Screen.height*0.5f, Screen.width, Screen.height*0.125f), "Google+")) {
					Application.OpenURL ("https://plus.google.com/+ExampleUser");
				}
				if (GUI.Button (new Rect (0, Screen.height*0.775f, Screen.width*0.33f, Screen.height*0.125f), cText[15])) {aboutMenu = false; copyright=false; settingMenu = true;}
			}
			if (copyright) {
				GUI.Box (new Rect (0, Screen.height * 0.625f, Screen.width, Screen.height * 0.125f), string.Empty);
				GUI.Label (new Rect (0, Screen.height * 0.65f, Screen.width, Screen.height * 0.125f), "All trademarks mentioned herein belong to their respective owners.");
			}
		} else if (!game && !revivaling && !audio.isPlaying && speed != 0) {
			// A score above the record shows the new-record text; otherwise the record is shown.
			if (rCont.point > rCont.record) GUI.Label (new Rect (0, Screen.height * 0.16f, Screen.width, Screen.height * 0.2f), cText[22]);
			else GUI.Label (new Rect (0, Screen.height * 0.17f, Screen.width, Screen.height * 0.2f), cText[23] + rCont.record + cText[24]);
			// Menu disables mComp and runs rCont.Menu.
			if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.25f, Screen.height * 0.5f - Screen.height * 0.25f, Screen.height * 0.5f, Screen.height * 0.25f), cText[25])) { mComp.enabled = false; StartCoroutine (rCont.Menu()); }
			// The revive button appears only while revival is false and an ad is available.
			if (!revival&&adStat) if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.25f, Screen.height * 0.5f, Screen.height * 0.5f, Screen.height * 0.25f), cText[26])) StartCoroutine(rCont.Revival());
		}
	}
	/// <summary>
	/// Speed 4 is positive and under 4.5, so the next game Update calls GameOver, which plays
	/// "catchFull".
	/// </summary>
	public void Kill () {
		speed = 4;
	}
	//Скинчик
	public void ResetSkin () {
		// Switches to the default texture in slot 0, saves that choice and uses the opaque shader.
		cSlotSkin = 0;
		PlayerPrefs.SetInt ("currentSkin", cSlotSkin);
		SetSkin (skins [0] as Texture2D, false);
	}
	/// <summary>
	/// Needs a non-empty URL and more than 1000 coins. The loading panel is shown while LoadSkin
	/// runs, coins are charged only on success, and a failure clears skinError for the next try.
	/// </summary>
	public IEnumerator InstallSkin () {
		if (url != string.Empty) {															//Если ссылка пустая, то ничего не будет
			if (rCont.lulz > 1000) { //Если меньше чем 1000, то ссылка не загрузится
				loadingScreen = true;                                                       //Показывает, что грузится новый скин
				yield return StartCoroutine (LoadSkin());                                   //Начинает загружать его из интернета
				loadingScreen = false;														//Больше он не грузится
				if (!skinError) {															//Если нет ошибки с скином
					url = string.Empty;														//Ссылочка reset
					rCont.lulz -= 1000; mComp.lulz -= 1000;									//уплата бобы
					PlayerPrefs.SetInt ("lulz", mComp.lulz);								//Точка сохранения
					shopSound.clip = shopSounds [0];
					shopSound.Play ();
				} else skinError = false;													//Иначе, сброс ошибки
			} else {
				// Not enough coins: error sound, and the donate menu if an ad is ready.
				shopSound.clip = shopSounds [1];
				shopSound.Play ();
				if (adStat) { donateMenu = true; customSkin = false; }                      //Ваши бобы закончились, пишите еще
			}
		}
	}
	/// <summary>
	/// Downloads the URL. On success the new skin goes into slot 1, becomes current with the
	/// transparent shader, and is saved.
	/// </summary>
	public IEnumerator LoadSkin () {													//Загружает скин в игру
		WWW www = new WWW (url); yield return www;										//Создает объект для загрузки, и присваивает ему ссылку
		if (string.IsNullOrEmpty (www.error)) {											//Если ошибки нет, то
			cSlotSkin = 1;															    //Присваивается слот, по умолчанию 1
			PlayerPrefs.SetInt ("currentSkin", cSlotSkin);								//Точка сохранения
			// Shifts loaded custom skins up one slot from the top down, so the last slot's skin is
			// overwritten. Example with skins.Length 4: slot 2 moves to 3, then slot 1 moves to 2,
			// then the download fills 1. A slot whose source is not loaded keeps its old texture.
			for (int i = skins.Length-1; i > 1; i--) if (skins[i-1] != null && skinLoad[i-1]) {		//Цикл, который все последующие скины, ставит назад, а последний удалит
				skins [i] = skins [i - 1];		SaveSkin (skins [i] as Texture2D, i);		//ставит назад и сохраняет их
			}
			SetSkin (www.texture, true);                                                    //Устанавливается новый скин
			SaveSkin(www.texture, cSlotSkin);                                               //Сохранение
		} else skinError = true;															//Иначе, ошибка True
	}
	/// <summary>
	/// Encodes the texture as PNG and writes CustomSkin{c}.png, replacing any existing file. It
	/// then stores the texture in slot c and marks it loaded.
	/// </summary>
	public void SaveSkin (Texture2D sor, int c) {
		byte[] bytes = sor.EncodeToPNG();                                                   //Превратить текстуру в png-байты
		FileStream fs = File.Open(Application.persistentDataPath + "/" + "CustomSkin" + c + ".png", System.IO.FileMode.Create);    //Запись в файл
		BinaryWriter writer = new BinaryWriter(fs);                                                                                 //Создать объект для записи
		writer.Write(bytes);                                                                                                        //Записать данные из преобразования в байты
		skins[c]=sor;                                                                                                               //Присвоить слоту текстуру
		skinLoad[c]=true;                                                                                                           //Загрузить слот
		fs.Close();                                                                                                                 //Закрыть файл
	}
	/// <summary>
	/// Puts the texture into "_MainTex" of each body renderer's material with point filtering, then
	/// applies the shader.
	/// </summary>
	public void SetSkin (Texture2D tex, bool sh) {														//В общем, Ставит скин
		for (int i = 0; i < body.Length; i++) {															//Цикл, ставящий текстуру во все части
			body [i].material.SetTexture ("_MainTex", tex);                                                 //Присваивание
			body [i].material.mainTexture.filterMode = FilterMode.Point;                                    //Точечностное слаживание
		}
		SetShader (sh);																				//И шейдер поставить
	}
	/// <summary>
	/// Switches every body material between "Transparent/Diffuse" and "Diffuse". The flag and saved
	/// preference are written inside the loop, so with an empty body array they do not change.
	/// </summary>
	public void SetShader (bool sh) {
		for (int i = 0; i < body.Length; i++) if (sh) {                                                     //Если TRUE
				body [i].material.shader = Shader.Find ("Transparent/Diffuse");                             //Прозрачный шейдер
				transparency = sh;                                                                          //Состояние 'transparency' - True
				PlayerPrefs.SetInt ("transparency", 1);                                                     //Точка сохранения 1
			} else {                                                                                        //Иначе
				body [i].material.shader = Shader.Find ("Diffuse");                                         //Обычный шейдер
				transparency = sh;                                                                          //Состояние 'transparency' - False
				PlayerPrefs.SetInt ("transparency", 0);                                                     //Точка сохранения 0
			}
	}
}
