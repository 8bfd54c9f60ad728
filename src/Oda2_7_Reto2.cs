/*
 * Runs a two-part drag-and-drop food challenge on a Unity UI. The first screen shows two speech
 * bubbles whose text types out, the second has the player drop three items on a plate, and the
 * third has them drop items into a basket. Start finds scene objects by child index and name and
 * wires the buttons. Update starts the challenge on the first frame the challenge object is
 * active, then handles press, drag and release each frame and advances the typing animation.
 * parteReto picks which screen's drop rules apply, and pops blocks new drags while a result is
 * shown. Stars are read from PlayerPrefs on first activation, added per screen according to the
 * attempt number, and saved when moving on to the next challenge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Oda2_7_Reto2 : MonoBehaviour {
    
    /// <summary>
    /// Fourth child of this object; Update ignores all input and skips setup until it is active in
    /// the hierarchy.
    /// </summary>
    private GameObject reto2Obj;
    
    /// <summary>
    /// Girl's speech bubble ("pop2" on the first screen); its first child holds the Text that
    /// accionGlobo1 types into.
    /// </summary>
    private GameObject globoNiña;
    private GameObject pantalla1;
    private GameObject globoNiño;
    private GameObject popInicial;
    /// <summary>
    /// Clone of the tapped food item that follows the pointer; it is destroyed on release whether
    /// or not it was dropped on a target.
    /// </summary>
    private GameObject elem;
    private GameObject pantalla2;
    private GameObject objBase;
    private GameObject pantalla3;
    private GameObject reto3Obj;
    private GameObject Menu;


    private Button btnInicial;

    private Button btnReintentar;
    private Button btnSeguir;
    private Button btnAceptar;
    
    private Button btnAceptarCanasta;
    private Button btnReintentarCanasta;
    private Button btnSeguirCanasta;

    private Button btnAvanzarReto;

    private Button btnMenu;
    private Button btnFicha;
    private Button btnGlosario;
    private Button btnCreditos;
    private Button btnInicio;
    private Button zona;
    private Button btnAcepInicial;
    private Button btnG1;
    private Button btnG2;

    private Text label;
    private string text;

    /// <summary>
    /// 1 applies the plate rules on pantalla2, 2 applies the basket rules on pantalla3; seguir
    /// switches it to 2.
    /// </summary>
    private int parteReto=1;
    /// <summary>
    /// Next plate slot (1 to 3) for a non-fruit item; reaching 4 triggers validarBuffet.
    /// </summary>
    private int objeto=1;
    /// <summary>
    /// Running star total, loaded in Update, raised by the validators and written back in
    /// avanzarReto.
    /// </summary>
    private int estrellas;
    /// <summary>
    /// Plate attempt number; it grows on each failed check, and at 4 the feedback popup with retry
    /// and continue appears.
    /// </summary>
    private int intentos=1;

    /// <summary>
    /// Starts at 1 and grows by one for each meat, vegetable or pasta dropped in the basket, so 4
    /// means three such items.
    /// </summary>
    private int objeto2=1;
    private int intentos2=1;

    private bool animationStarted=false;

    /// <summary>
    /// True from a press on a food item until release; only then do move and release events act on
    /// elem.
    /// </summary>
    private bool dragging=false;

    /// <summary>
    /// Set on the first frame reto2Obj is active, so the intro bubble, star load and star labels
    /// run once.
    /// </summary>
    private bool b;
    /// <summary>
    /// Tracks whether the menu is open, so AbrirMenu alternates between the open and close
    /// animations.
    /// </summary>
    private bool m;
    /// <summary>
    /// True while a result is being shown; press handling in Update skips starting new drags while
    /// it is set.
    /// </summary>
    private bool pops = false;

    /// <summary>
    /// Counts down from timeTotal; Update turns the elapsed share into how many characters of text
    /// to show.
    /// </summary>
    private float timeAnimation;
    private float timeTotal;

    /// <summary>
    /// Plate counts per food group; validarBuffet passes only when each is exactly 1.
    /// </summary>
    private int carnes;
    private int vege;
    private int pasta;

    /// <summary>
    /// Basket counts per food group; fruta2 only decides when the second fruit triggers validation.
    /// </summary>
    private int carnes2;
    private int vege2;
    private int pasta2;
    private int fruta2;

    /// <summary>
    /// Index 0 plays the screen-change track and index 1 plays effects, so the object needs at
    /// least two AudioSource components.
    /// </summary>
    private AudioSource[] audios;

    void Start () {
        // Children 3 and 4 are taken by position, so reordering this object's children changes
        // which challenge is driven.
        reto2Obj=transform.GetChild(3).gameObject;
        reto3Obj=transform.GetChild(4).gameObject;

        // The three screens are the first three children of reto2Obj's first child, in intro,
        // plate, basket order.
        pantalla1=reto2Obj.transform.GetChild(0).GetChild(0).gameObject;
        pantalla2=reto2Obj.transform.GetChild(0).GetChild(1).gameObject;
        pantalla3=reto2Obj.transform.GetChild(0).GetChild(2).gameObject;


        globoNiña=pantalla1.transform.Find("pop2").gameObject;
        globoNiño=pantalla1.transform.Find("pop1").gameObject;
        popInicial=pantalla1.transform.Find("popUpInicial").gameObject;
        btnInicial=pantalla1.transform.Find("popUpInicial").Find("btnAceptar").GetComponent<Button>();

        btnAceptar=pantalla2.transform.Find("popRetro").Find("btnAceptar").GetComponent<Button>();
        btnReintentar=pantalla2.transform.Find("popRetro").Find("btnReintentar").GetComponent<Button>();
        btnSeguir=pantalla2.transform.Find("popRetro").Find("btnSeguir").GetComponent<Button>();
        objBase=pantalla2.transform.Find("objetoBase").gameObject;

        btnAceptarCanasta=pantalla3.transform.Find("popRetro").Find("btnAceptar").GetComponent<Button>();
        btnReintentarCanasta=pantalla3.transform.Find("popRetro").Find("btnReintentar").GetComponent<Button>();
        btnSeguirCanasta=pantalla3.transform.Find("popRetro").Find("btnSeguir").GetComponent<Button>();

        btnAvanzarReto=pantalla3.transform.Find("popUpFinal").Find("btnAceptar").GetComponent<Button>();

        Menu = reto2Obj.transform.GetChild(0).Find("Menu").gameObject;
        btnMenu=Menu.transform.Find("menu").GetComponent<Button>();
        btnFicha = Menu.transform.Find("Desplegable").Find("1").GetComponent<Button>();
        btnGlosario = Menu.transform.Find("Desplegable").Find("2").GetComponent<Button>();
        btnCreditos = Menu.transform.Find("Desplegable").Find("3").GetComponent<Button>();
        zona=Menu.transform.Find("pop").Find("area").GetComponent<Button>();
        btnInicio = Menu.transform.Find("Desplegable").Find("4").GetComponent<Button>();

        audios = GetComponents<AudioSource>();

        // Each listener only forwards to a handler; both accept and continue on a screen share the
        // same handler.
        btnInicial.onClick.AddListener(()=>{
            cerrarPopInicial();
        });

        btnAceptar.onClick.AddListener(()=>{
            seguir();
        });

        btnReintentar.onClick.AddListener(()=>{
            reintentar();
        });

        btnSeguir.onClick.AddListener(()=>{
            seguir();
        });

        btnAceptarCanasta.onClick.AddListener(()=>{
            seguirCanasta();
        });

        btnReintentarCanasta.onClick.AddListener(()=>{
            reintentarCanasta();
        });

        btnSeguirCanasta.onClick.AddListener(()=>{
            seguirCanasta();
        });

        btnAvanzarReto.onClick.AddListener(()=>{
            avanzarReto();
        });

        btnMenu.onClick.AddListener(()=>{
            AbrirMenu();
        });

        btnFicha.onClick.AddListener(()=>{
            abrirExtras(btnFicha);
        });

        btnGlosario.onClick.AddListener(()=>{
            abrirExtras(btnGlosario);
        });

        btnCreditos.onClick.AddListener(()=>{
            abrirExtras(btnCreditos);
        });

        zona.onClick.AddListener(()=>{
            cerrarExtras();
        });

        btnInicio.onClick.AddListener(()=>{
            abrirExtras(btnInicio);
        });

        // Popup on the basket screen that must be dismissed before the basket instructions are
        // hidden.
        btnAcepInicial=pantalla3.transform.Find("popUpInicial").Find("btnAceptar").GetComponent<Button>();

        btnAcepInicial.onClick.AddListener(()=>{
            cerrarPopInicial2();
        });

        // The bubbles themselves are buttons: tapping either one types out or completes its text.
        btnG1=pantalla1.transform.Find("pop2").GetComponent<Button>();

        btnG1.onClick.AddListener(()=>{
            accionGlobo1();
        });

        btnG2=pantalla1.transform.Find("pop1").GetComponent<Button>();

        btnG2.onClick.AddListener(()=>{
            accionGlobo2();
        });
    }
    void Update () {
        if(reto2Obj.activeInHierarchy && !b){
            b=true;

            // Delays the first bubble slightly after activation.
            Invoke("globo1",.2f);

            // Stars carried over from the previous challenge; PlayerPrefs.GetInt returns 0 when
            // the key was never set.
            estrellas=PlayerPrefs.GetInt("od2_od7_estrellas");

            pantalla1.transform.Find("estrellas").Find("Text").GetComponent<Text>().text=""+estrellas;
            pantalla2.transform.Find("estrellas").Find("Text").GetComponent<Text>().text=""+estrellas;
        }

        if(reto2Obj.activeInHierarchy){
            // Default point far off-screen, so the raycast hits nothing when there is neither a
            // touch nor a mouse.
            Vector3 wp = new Vector3(-100000,-100000,0);
            if (Input.touchCount > 0){
                wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            }else if (Input.mousePresent){
                wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }

            // A zero-direction 2D raycast acts as a point test: it returns the collider under wp,
            // if any.
            RaycastHit2D touchPos = Physics2D.Raycast(wp, Vector2.zero);
            if( (Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0) ){
                // When nothing is under the pointer, touchPos.collider is null and reading its
                // name throws; the empty catch turns that into a press that does nothing.
                try{
                    if(parteReto == 1 && !pops){
                        // The plate offers galletas and the basket offers pastel instead; these
                        // items take part in the drag but match no counter.
                        if(touchPos.collider.gameObject.name == "carne" || touchPos.collider.gameObject.name == "vegetales" || touchPos.collider.gameObject.name == "pasta" || touchPos.collider.gameObject.name == "galletas" || touchPos.collider.gameObject.name == "frutas"){
                            // The tapped item is copied, so the original stays in the palette and
                            // can be picked again.
                            elem=Instantiate(touchPos.collider.gameObject);
                            if(reto2Obj.activeInHierarchy){
                                playSound("arrastrar", audios[1]);
                            }
                            // Parenting the clone to the screen puts its localPosition in the same
                            // space as objBase and canasta, which the release check compares.
                            elem.transform.SetParent(pantalla2.transform);
                            elem.transform.localScale=touchPos.collider.gameObject.transform.localScale;
                            elem.transform.localPosition=touchPos.collider.transform.localPosition;

                            dragging=true;
                        }
                    }else if(parteReto == 2 && !pops){
                        if(touchPos.collider.gameObject.name == "carne" || touchPos.collider.gameObject.name == "vegetales" || touchPos.collider.gameObject.name == "pasta" || touchPos.collider.gameObject.name == "pastel" || touchPos.collider.gameObject.name == "frutas"){
                            elem=Instantiate(touchPos.collider.gameObject);
                            if(reto2Obj.activeInHierarchy){
                                playSound("arrastrar", audios[1]);
                            }
                            elem.transform.SetParent(pantalla3.transform);
                            elem.transform.localScale=touchPos.collider.gameObject.transform.localScale;
                            elem.transform.localPosition=touchPos.collider.transform.localPosition;

                            dragging=true;
                        }
                    }
                }catch{}
            }

            if( (Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0) ){
                if(dragging){
                    // On touch the item is lifted 0.5 world units above the finger so it stays
                    // visible; z is kept so the draw order does not change.
                    elem.transform.position=new Vector3(wp.x,wp.y+((Input.touchCount>0)? .5f : 0),elem.transform.position.z);
                }
            }

            if( (Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0)){
                if(dragging){
                    if(parteReto==1){
                        // Drops farther than 140 local units from the plate are ignored and the
                        // clone is just destroyed below.
                        if(( Vector3.Distance(elem.transform.localPosition,objBase.transform.localPosition))<140){
                            // Instantiate appends "(Clone)" to the name, so the release checks
                            // compare against the suffixed names.
                            if(elem.name == "carne(Clone)"){
                                carnes++;
                                print("carnes:"+carnes);
                            }else if(elem.name == "vegetales(Clone)"){
                                vege++;
                                print("vegetales:"+vege);
                            }else if(elem.name == "pasta(Clone)"){
                                pasta++;
                                print("pasta:"+pasta);
                            }

                            // Fruit is shown on the plate base and uses no slot, so any number of
                            // fruits can be dropped without ending the round.
                            if(elem.name == "frutas(Clone)"){
                                pantalla2.transform.Find("objetoBase").gameObject.GetComponent<Image>().sprite= elem.GetComponent<Image>().sprite;
                                pantalla2.transform.Find("objetoBase").gameObject.GetComponent<Image>().color= elem.GetComponent<Image>().color;
                                pantalla2.transform.Find("objetoBase").gameObject.GetComponent<RectTransform>().sizeDelta=elem.GetComponent<RectTransform>().sizeDelta;
                                pantalla2.transform.Find("objetoBase").gameObject.transform.localScale=elem.transform.localScale;
                            }

                            // Copies the clone's sprite, color, size and scale into the next empty
                            // slot image, since the clone itself is destroyed.
                            if(objeto == 1 && elem.name != "frutas(Clone)"){
                                pantalla2.transform.Find("obj1").gameObject.GetComponent<Image>().sprite= elem.GetComponent<Image>().sprite;
                                pantalla2.transform.Find("obj1").gameObject.GetComponent<Image>().color= elem.GetComponent<Image>().color;
                                pantalla2.transform.Find("obj1").gameObject.GetComponent<RectTransform>().sizeDelta=elem.GetComponent<RectTransform>().sizeDelta;
                                pantalla2.transform.Find("obj1").gameObject.transform.localScale=elem.transform.localScale;
                            }else if(objeto == 2 && elem.name != "frutas(Clone)"){
                                pantalla2.transform.Find("obj2").gameObject.GetComponent<Image>().sprite= elem.GetComponent<Image>().sprite;
                                pantalla2.transform.Find("obj2").gameObject.GetComponent<Image>().color= elem.GetComponent<Image>().color;
                                pantalla2.transform.Find("obj2").gameObject.GetComponent<RectTransform>().sizeDelta=elem.GetComponent<RectTransform>().sizeDelta;
                                pantalla2.transform.Find("obj2").gameObject.transform.localScale=elem.transform.localScale;
                            }else if(objeto == 3 && elem.name != "frutas(Clone)"){
                                pantalla2.transform.Find("obj3").gameObject.GetComponent<Image>().sprite= elem.GetComponent<Image>().sprite;
                                pantalla2.transform.Find("obj3").gameObject.GetComponent<Image>().color= elem.GetComponent<Image>().color;
                                pantalla2.transform.Find("obj3").gameObject.GetComponent<RectTransform>().sizeDelta=elem.GetComponent<RectTransform>().sizeDelta;
                                pantalla2.transform.Find("obj3").gameObject.transform.localScale=elem.transform.localScale;
                            }

                            // Galletas also use a slot here but raise no counter, so a plate with
                            // them always fails validation.
                            if(elem.name != "frutas(Clone)")
                                objeto++;

                            // Example: carne, vegetales, pasta move objeto from 1 to 4 and
                            // validate with all counts at 1, which passes; carne twice fails.
                            if(objeto==4){
                                print("entro");
                                validarBuffet();
                            }
                        }
                    }else if(parteReto==2){
                        // The basket accepts drops within 120 local units, a tighter radius than
                        // the plate's.
                        if( (Vector3.Distance(elem.transform.localPosition,pantalla3.transform.Find("canasta").localPosition))<120){
                            if(elem.name == "carne(Clone)"){
                                carnes2++;
                                objeto2++;
                            }else if(elem.name == "vegetales(Clone)"){
                                vege2++;
                                objeto2++;
                            }else if(elem.name == "pasta(Clone)"){
                                pasta2++;
                                objeto2++;
                            }else if(elem.name == "frutas(Clone)"){
                                fruta2++;
                                // A second fruit ends the round at once; with objeto2 below 4 that
                                // check fails.
                                if(fruta2==2){
                                    validarCanasta();
                                }
                            }else if(elem.name == "pastel(Clone)"){
                                // Pastel triggers validation straight away, which passes only if
                                // objeto2 is already 4.
                                validarCanasta();
                            }

                            // Example: carne, carne, vegetales make objeto2 4 with carnes2 2, so
                            // validarCanasta fails.
                            if(objeto2==4){
                                print("entrotouch");
                                validarCanasta();
                            }
                        }
                    }

                    // Runs on every release during a drag, hit or miss; the placed items are kept
                    // only as copied images.
                    Destroy(elem);
                    dragging=false;
                }
            }
        }

        // Typing animation for the speech bubble in label; animateString arms it and it keeps
        // rewriting the text every frame after it finishes.
        if(!animationStarted) {return;}
        timeAnimation-=Time.deltaTime;

        if(timeAnimation<=0){timeAnimation=0f;}

        // The shown length grows with elapsed time: 4 s total, 60 characters, 1 s elapsed gives
        // (4-3)*60/4 = 15 characters; clamping at 0 shows all of it.
        label.text=text.Substring(0,(int)((timeTotal-timeAnimation)*text.Length/timeTotal));
    }

    void globo1(){
        globoNiña.SetActive(true);
        playSound("MensajesGlobo", audios[1]);
    }

    void accionGlobo1(){
        // Once the full sentence is shown, further taps do nothing.
        if(globoNiña.transform.GetChild(0).GetComponent<Text>().text=="Tanto hablar de comida me dio hambre, iré por algo de comer."){return;}
        label=globoNiña.transform.GetChild(0).GetComponent<Text>();

        // First tap: type the sentence over 4 s and bring up the boy's bubble 5.2 s later.
        if(label.text==string.Empty){
            Invoke("globo2",5.2f);
            animateString(4f,"Tanto hablar de comida me dio hambre, iré por algo de comer.");
        }else{
            // Tap during typing: CancelInvoke drops every pending Invoke on this behaviour,
            // including globo2, so it is rescheduled 1 s after the full text is shown.
            CancelInvoke();
            animationStarted=false;
            label.text="Tanto hablar de comida me dio hambre, iré por algo de comer.";
            Invoke("globo2",1f);
        }
    }

    void globo2(){
        globoNiño.SetActive(true);
        playSound("MensajesGlobo", audios[1]);
    }

    void accionGlobo2(){
        // Guard and both assignments use the same literal with its leading space; they must stay
        // identical for the guard to match.
        if(globoNiño.transform.GetChild(0).GetComponent<Text>().text==" Yo también estoy hambriento. Iré a comprar algo."){return;}
        label=globoNiño.transform.GetChild(0).GetComponent<Text>();

        if(label.text==string.Empty){
            // Same pattern as the first bubble; the starting popup appears 6 s after typing
            // begins, or 1 s after a tap skips it.
            Invoke("abrirPopInicial",6f);
            animateString(4f," Yo también estoy hambriento. Iré a comprar algo.");
        }else{
            CancelInvoke();
            animationStarted=false;
            label.text=" Yo también estoy hambriento. Iré a comprar algo.";
            Invoke("abrirPopInicial",1f);
        }
    }

    void abrirPopInicial(){
        popInicial.SetActive(true);
    }

    /// <summary>
    /// Leaving the intro switches to the plate screen and plays its track on the first audio
    /// source.
    /// </summary>
    void cerrarPopInicial(){
        popInicial.SetActive(false);
        pantalla1.SetActive(false);
        playSound("aventuraviajereto2", audios[0]);
        pantalla2.SetActive(true);
    }

    /// <summary>
    /// Sets pops first, so no new drag starts while the result is handled or shown.
    /// </summary>
    void validarBuffet(){
        pops=true;
        if(pasta==1 && carnes==1 && vege==1){
            playSound("GanarEstrella", audios[1]);

            pantalla2.transform.Find("popRetro").gameObject.SetActive(true);
            pantalla2.transform.Find("popRetro").Find("Text").GetComponent<Text>().text="¡Bien hecho!";
            pantalla2.transform.Find("popRetro").Find("btnAceptar").gameObject.SetActive(true);
            // Stars by attempt: 3 on the first, 2 on the second, 1 on the third; one failure then
            // a success gives 2.
            if(intentos == 1){
                estrellas+=3;
            }else if(intentos == 2){
                estrellas+=2;
            }else if(intentos == 3){
                estrellas+=1;
            }
            pantalla2.transform.Find("estrellas").Find("Text").GetComponent<Text>().text=""+estrellas;
        }else{
            intentos=intentos+1;
            print("sonido");
            playSound("Sound_error", audios[1]);

            // After the third failure intentos is 4 and the retry/continue popup stays up with
            // pops still set.
            if(intentos==4){
                pantalla2.transform.Find("popRetro").gameObject.SetActive(true);
                pantalla2.transform.Find("popRetro").Find("Text").GetComponent<Text>().text="Recuerda que una comida balanceada debe incluir alimentos de distintos grupos alimenticios evitando la comida chatarra.";
                pantalla2.transform.Find("popRetro").Find("btnReintentar").gameObject.SetActive(true);
                pantalla2.transform.Find("popRetro").Find("btnSeguir").gameObject.SetActive(true);
            }else{
                // Below four attempts the plate resets silently: counters and slots clear, and
                // alpha 0 hides the slot and base images.
                objeto=1;
                carnes=0;
                vege=0;
                pasta=0;
                pops=false;

                pantalla2.transform.Find("obj1").gameObject.GetComponent<Image>().color= new Color(0.003921569f, 0.003921569f, 0.003921569f, 0f);
                pantalla2.transform.Find("obj2").gameObject.GetComponent<Image>().color= new Color(0.003921569f, 0.003921569f, 0.003921569f, 0f);
                pantalla2.transform.Find("obj3").gameObject.GetComponent<Image>().color= new Color(0.003921569f, 0.003921569f, 0.003921569f, 0f);
                pantalla2.transform.Find("objetoBase").gameObject.GetComponent<Image>().color= new Color(0.003921569f, 0.003921569f, 0.003921569f, 0f);
            }
        }
    }

    /// <summary>
    /// Called by both accept (after success) and continue (after three failures), so the basket
    /// screen opens either way.
    /// </summary>
    void seguir(){
        pops=false;
        pantalla2.SetActive(false);
        pantalla3.transform.Find("estrellas").Find("Text").GetComponent<Text>().text=""+estrellas;
        pantalla3.SetActive(true);
        // From here Update applies the basket rules on pantalla3.
        parteReto=2;
    }

    /// <summary>
    /// Restores a fresh round with intentos back to 1, so full stars are possible again, and hides
    /// every popup button for the next result.
    /// </summary>
    void reintentar(){
        pops=false;
        pantalla2.transform.Find("popRetro").gameObject.SetActive(false);
        pantalla2.transform.Find("popRetro").Find("btnReintentar").gameObject.SetActive(false);
        pantalla2.transform.Find("popRetro").Find("btnSeguir").gameObject.SetActive(false);
        pantalla2.transform.Find("popRetro").Find("btnAceptar").gameObject.SetActive(false);
        intentos=1;

        carnes=0;
        vege=0;
        pasta=0;
        objeto=1;

        pantalla2.transform.Find("obj1").gameObject.GetComponent<Image>().color= new Color(0.003921569f, 0.003921569f, 0.003921569f, 0f);
        pantalla2.transform.Find("obj2").gameObject.GetComponent<Image>().color= new Color(0.003921569f, 0.003921569f, 0.003921569f, 0f);
        pantalla2.transform.Find("obj3").gameObject.GetComponent<Image>().color= new Color(0.003921569f, 0.003921569f, 0.003921569f, 0f);
        pantalla2.transform.Find("objetoBase").gameObject.GetComponent<Image>().color= new Color(0.003921569f, 0.003921569f, 0.003921569f, 0f);

    }

    /// <summary>
    /// Same scoring as validarBuffet, with objeto2 == 4 added so a fruit- or pastel-triggered check
    /// cannot pass early.
    /// </summary>
    void validarCanasta(){
        pops=true;
        if(pasta2==1 && carnes2==1 && vege2==1 && objeto2==4){
            pantalla3.transform.Find("popRetro").gameObject.SetActive(true);
            playSound("GanarEstrella", audios[1]);
            pantalla3.transform.Find("popRetro").Find("Text").GetComponent<Text>().text="¡Bien hecho!";
            pantalla3.transform.Find("popRetro").Find("btnAceptar").gameObject.SetActive(true);
            if(intentos2 == 1){
                estrellas+=3;
            }else if(intentos2 == 2){
                estrellas+=2;
            }else if(intentos2 == 3){
                estrellas+=1;
            }
            pantalla3.transform.Find("estrellas").Find("Text").GetComponent<Text>().text=""+estrellas;
        }else{
            intentos2=intentos2+1;
            print("sonido");
            playSound("Sound_error", audios[1]);
            if(intentos2==4){
                pantalla3.transform.Find("popRetro").gameObject.SetActive(true);
                pantalla3.transform.Find("popRetro").Find("Text").GetComponent<Text>().text="Recuerda que una comida balanceada debe incluir alimentos de distintos grupos alimenticios evitando la comida chatarra.";
                pantalla3.transform.Find("popRetro").Find("btnReintentar").gameObject.SetActive(true);
                pantalla3.transform.Find("popRetro").Find("btnSeguir").gameObject.SetActive(true);
            }else{
                // The basket shows no placed images, so a reset only clears the counters.
                objeto2=1;
                carnes2=0;
                vege2=0;
                pasta2=0;
                fruta2=0;
                pops=false;
            }
        }
    }

    /// <summary>
    /// Hides the parent of the button, the basket screen's starting popup.
    /// </summary>
    void cerrarPopInicial2(){
        btnAcepInicial.gameObject.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Accept and continue both lead to the final popup, whose button calls avanzarReto.
    /// </summary>
    void seguirCanasta(){
        pantalla3.transform.Find("popRetro").gameObject.SetActive(false);
        pantalla3.transform.Find("popUpFinal").gameObject.SetActive(true);
        playSound("TerminarReto", audios[1]);
    }

    /// <summary>
    /// Resets the basket round like reintentar does for the plate, including fruta2 and the attempt
    /// counter.
    /// </summary>
    void reintentarCanasta(){
        pops=false;
        pantalla3.transform.Find("popRetro").gameObject.SetActive(false);
        pantalla3.transform.Find("popRetro").Find("btnReintentar").gameObject.SetActive(false);
        pantalla3.transform.Find("popRetro").Find("btnSeguir").gameObject.SetActive(false);
        pantalla3.transform.Find("popRetro").Find("btnAceptar").gameObject.SetActive(false);

        intentos2=1;
        carnes2=0;
        vege2=0;
        pasta2=0;
        objeto2=1;
        fruta2=0;
    }

    /// <summary>
    /// Saves the star total under the shared key before switching to the next challenge, which can
    /// then read it.
    /// </summary>
    void avanzarReto(){
        pops=false;
        reto2Obj.SetActive(false);
        PlayerPrefs.SetInt("od2_od7_estrellas",estrellas);
        reto3Obj.SetActive(true);
    }

    /// <summary>
    /// Only stores the values that Update reads; label must already point at the target Text before
    /// this is called.
    /// </summary>
    public void animateString(float time,string t){
        text = t;
        timeAnimation = time;
        timeTotal = timeAnimation;
        animationStarted = true;
    }

    void AbrirMenu(){
        if(!m){
            // The menu's second child holds the Animator; m picks whether the open or the close
            // clip plays.
            Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuAbrir");
            m=true;
        }else{
            Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuCerrar");
            m=false;
        }
    }

    /// <summary>
    /// Buttons are told apart by their GameObject names "1" to "4", which match the child indices
    /// of the extras panel for 1 to 3.
    /// </summary>
    void abrirExtras(Button bot){
        Menu.transform.GetChild(2).gameObject.SetActive(true);
        if(bot.name=="1"){
            Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
        }else if(bot.name=="2"){
            Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
        }else if(bot.name=="3"){
            Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
        }else if(bot.name=="4"){
            // Option 4 activates Clon from the Oda2_7_Reto1 component on this same GameObject,
            // then destroys this whole GameObject.
            GetComponent<Oda2_7_Reto1>().Clon.SetActive(true);
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Hides the panel and each of its three pages, so the next open shows only the chosen page.
    /// </summary>
    void cerrarExtras(){
        Menu.transform.GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
    }

    void playSound(string soundName, AudioSource audioSource) {
        StartCoroutine(pSound(soundName, audioSource));
    }

    /// <summary>
    /// Loads the clip on every call; a later call on the same source replaces the clip that is
    /// playing.
    /// </summary>
    IEnumerator pSound(string soundName, AudioSource audioSource) {
        string pathToDownload = string.Empty;
        // In the macOS editor sounds come from StreamingAssets; elsewhere they come from the
        // persistent data folder.
        if (Application.platform == RuntimePlatform.OSXEditor) {
            pathToDownload = Application.streamingAssetsPath;
        } else {
            pathToDownload = Application.persistentDataPath;
        }
        // Spaces in the name become underscores; the file must be an .ogg named that way.
        string newName = soundName.Replace(" ", "_");
        print("path: " + pathToDownload);
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        // Yielding the WWW waits until the file has loaded before the clip is built.
        yield return audio;

        // Decoded as a non-streamed Ogg Vorbis clip, then played on the given source.
        audioSource.clip = audio.GetAudioClip(true, false, AudioType.OGGVORBIS);
        audioSource.Play();
    }
}
