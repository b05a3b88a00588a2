/*
 * Runs a falling-object mini-game. Start finds the Fall_ROOT, Tap_ROOT and TheEnd_ROOT objects,
 * picks CatchObj from RootSource, measures the screen, and maps each TapClips entry to Pers or
 * PersHEAD. Each Update advances myTime and calls ObjsController, which spawns copies of
 * RootSource children under Fall_ROOT, moves them down on a wavy path, destroys those below the
 * screen, and lets a tap pull one into Tap_ROOT to drag. The Objs dictionary holds motion data per
 * falling object: spawning adds an entry, and destroying or tapping removes it. Helpers also read
 * and write ScenarioPlayer.global_vars and start clips through ScenarioUtils, tracking the last
 * one.
 */
using System;
using System.Collections.Generic;
using Beldero.Utils;
using UnityEngine;

public class MonstrGames : MonoBehaviour {
  public GameObject Pers;
  public GameObject TapPersObj;
  public string[] ClipsTapPers;

  public string ClipMoveUsual;
  public string ClipMoveSuper;
  public float SpeedToMoveUsual;
  public float SpeedToMoveSuper;
  float SpeedToMove;
  public float DistToMove;

  public GameObject PersHEAD;
  public GameObject TapHEADObj;
  public string[] ClipsTapHEAD;
  public string[] ClipsFonHEAD;

  public GameObject[] TapObjs;
  public string[] TapClips;
  GameObject[] ObjsWhereClip;

  float myTime;
  float TimeFonClip;
  string ClipMove;

  float TimeToMove = -1;
  float TimeToPlayClip;
  bool StopMove = true;

  AnimBasic LastAnim = null;
  int PrevNumClipTapPers = -1;
  int PrevNumClipTapHEAD = -1;
  int PrevNumClipFonHEAD = -1;
  Rect screen;
  Vector3 CamPos;

  string VarEndPlay = "[EndPlay]";
  string VarTimeToPlay = "[TimeToPlay]";
  string VarcomHEAD = "[comHEAD]";

  /// <summary>
  /// Spawn x is RootFall's x plus a random offset in ±700 units.
  /// </summary>
  float BoundXRootFall = 700f;
  /// <summary>
  /// After a successful spawn, the next one waits a random 0.375 to 1.5 seconds.
  /// </summary>
  float MaxTimeGen = 1.5f;
  /// <summary>
  /// Spawning pauses while Fall_ROOT already has this many children.
  /// </summary>
  int ObjsAmount = 5;
  /// <summary>
  /// 1-based index of the RootSource child used as CatchObj. It also sets how often other children
  /// are spawned instead.
  /// </summary>
  public int CatchNum = 4;

  public GameObject RootSource;
  GameObject RootFall;
  float TimeGen;
  GameObject RootTap;
  GameObject RootTheEnd;

  float SpBounce;
  GameObject CatchObj;

  /// <summary>
  /// Keyed by the spawned instance. Entries are added in ObjsGenerator and removed when an object
  /// is destroyed or tapped.
  /// </summary>
  Dictionary<GameObject, ObjsData> Objs = new Dictionary<GameObject, ObjsData>();

  Transform Target;

  Rect ps1, ps2;

  public GameObject prob1, prob2;

  public int Game = 1;

  /// <summary>
  /// SpX and SpY are horizontal and fall speeds per 60-fps frame. faza is the phase and period the
  /// angular rate of the sine sway in ObjsMover.
  /// </summary>
  class ObjsData {
    public float SpX, SpY, faza, period;

    public ObjsData(float sx, float sy, float f, float p) {
      SpX = sx;
      SpY = sy;
      faza = f;
      period = p;
    }
  }

  /// <summary>
  /// A missing key logs an error and yields 0. The stored string must be numeric for
  /// Convert.ToInt32.
  /// </summary>
  int GetValue(string NameVar) {
    if (!ScenarioPlayer.global_vars.ContainsKey(NameVar)) {
      Debug.LogError(NameVar + " is not found");
      return 0;
    }
    return Convert.ToInt32(ScenarioPlayer.global_vars[NameVar]);
  }

  /// <summary>
  /// A missing key is only logged; the assignment still creates it.
  /// </summary>
  void SetValue(string NameVar, int VarValue) {
    if (!ScenarioPlayer.global_vars.ContainsKey(NameVar)) {
      Debug.LogError(NameVar + "is not found");
    }
    ScenarioPlayer.global_vars[NameVar] = Convert.ToString(VarValue);
  }

  void SetValue(string NameVar, string VarValue) {
    if (!ScenarioPlayer.global_vars.ContainsKey(NameVar)) {
      Debug.LogError(NameVar + "is not found");
    }
    ScenarioPlayer.global_vars[NameVar] = Convert.ToString(VarValue);
    Debug.Log("!!! " + VarValue + "  " + Convert.ToString(VarValue));
  }

  /// <summary>
  /// If the previous clip was on an Animator-only object and the new one uses legacy Animation, the
  /// old Animator is disabled first. LastAnim then becomes the newly started clip.
  /// </summary>
  void StartClip(GameObject Obj, string ClipName, float Speed) {
    if (LastAnim != null) {
      if (!AnimationOrAnimator(LastAnim.gameObject) && AnimationOrAnimator(Obj)) {
        Animator anim = LastAnim.gameObject.GetComponent<Animator>();
        anim.enabled = false;
      }
    }
    LastAnim = ScenarioUtils.PlayWithSound(Obj, ClipName, Speed);
  }

  bool ifAnyClip() {
    if (LastAnim == null) {
      return false;
    }
    if (LastAnim.isPlaying) {
      return true;
    }
    return false;
  }

  /// <summary>
  /// Returns false without starting anything while LastAnim is still playing. Otherwise it starts
  /// the clip and returns true.
  /// </summary>
  bool StartClipIf(GameObject Obj, string ClipName, float Speed) {
    if (ifAnyClip()) {
      return false;
    } else {
      StartClip(Obj, ClipName, Speed);
      return true;
    }
  }

  bool ifTap(GameObject Obj) {
    return ObjectUtils.DetectSpriteCollision(Obj.transform, -1, null);
  }

  /// <summary>
  /// Redraws until the index differs from the last one, unless there is only one clip. For example,
  /// with 3 clips and previous 1, it picks 0 or 2. With ifCheck, the previous index changes only if
  /// the clip actually started. An empty array makes the lookup throw.
  /// </summary>
  void PlayRandClip(GameObject Obj, string[] ClipsTap, ref int PrevNumClipTap, bool ifCheck = true) {
    int RandNumClipTap;
    do {
      RandNumClipTap = UnityEngine.Random.Range(0, ClipsTap.Length);
    } while ((RandNumClipTap == PrevNumClipTap) & (ClipsTap.Length > 1));
    // Each play gets a random speed between 0.85 and 1.2.
    float SpAnim = UnityEngine.Random.Range(0.85f, 1.2f);
    if (ifCheck) {
      if (StartClipIf(Obj, ClipsTap[RandNumClipTap], SpAnim)) {
        PrevNumClipTap = RandNumClipTap;
      }
    } else {
      StartClip(Obj, ClipsTap[RandNumClipTap], SpAnim);
      PrevNumClipTap = RandNumClipTap;
    }
  }

  #region Fall

  /// <summary>
  /// The renderer's world bounds flattened to an x-y rectangle. The object must have a Renderer.
  /// </summary>
  Rect RendSize(GameObject Obj) {
    Bounds b = Obj.GetComponent<Renderer>().bounds;
    return new Rect(b.min.x, b.min.y, b.size.x, b.size.y);
  }

  /// <summary>
  /// Half-width is the orthographic half-height times the screen ratio. For example, size 5 at
  /// 1920x1080 gives a 17.78 by 10 rectangle centred on the camera. It is computed once in Start.
  /// </summary>
  void ScreenVars() {
    CamPos = Camera.main.transform.position;
    float CameraSizeHeight = Camera.main.orthographicSize;
    float CameraSizeWidth = (float)Screen.width / (float)Screen.height;
    float CameraSizeWidthUnits = CameraSizeHeight * CameraSizeWidth;
    screen = new Rect(CamPos.x - CameraSizeWidthUnits, CamPos.y - CameraSizeHeight,
                      CameraSizeWidthUnits * 2, CameraSizeHeight * 2);
    Debug.LogError(" Xl " + screen.xMin + " Xr " + screen.xMax + " Yd " + screen.yMin + " Yu " + screen.yMax);
  }

  /// <summary>
  /// Edges that only touch count as a collision.
  /// </summary>
  bool Collis(Rect r1, Rect r2) {
    if ((r1.xMax < r2.xMin) || (r1.xMin > r2.xMax) || 
        (r1.yMax < r2.yMin) || (r1.yMin > r2.yMax)) {
      return false;
    } else {
      return true;
    }
  }

  /// <summary>
  /// Depth-first over Root and all its descendants. Only nodes with a Renderer are tested, and it
  /// stops at the first hit.
  /// </summary>
  bool CollChilds(GameObject Obj, Transform Root) {
    if ((Root.gameObject.GetComponent<Renderer>() != null) && (Collis(RendSize(Obj), RendSize(Root.gameObject)))) {
      return true;
    }
    foreach (Transform child in Root) {
      if (child != null) {
        bool Stolk = CollChilds(Obj, child);
        if (Stolk) {
          return true;
        }
      }
    }
    return false;
  }

  /// <summary>
  /// Linear remap. CatchNum 4 in 1..10 onto 0.35..0.75 gives 3/9 × 0.4 + 0.35 ≈ 0.483.
  /// </summary>
  float GenFloatInBounds(float v, float minv, float maxv, float minb, float maxb) {
    return (((v - minv) / (maxv - minv)) * (maxb - minb)) + minb;
  }

  void ObjsGenerator() {
    if ((RootFall.transform.childCount < ObjsAmount) && (myTime > TimeGen)) {
      GameObject PrefToGen = CatchObj;
      // With that chance, and only once more than one object is falling, the rand-th RootSource
      // child is used, rand being 1 to 9. If RootSource has fewer children, CatchObj stays, and
      // rand can also land on CatchObj itself.
      if ((UnityEngine.Random.Range(0f, 1f) < GenFloatInBounds(CatchNum, 1, 10, 0.35f, 0.75f)) &&
          (RootFall.transform.childCount > 1)) {
        int childcount = 0;
        int rand = UnityEngine.Random.Range(1, 10);
        foreach (Transform Child in RootSource.transform) {
          if ((++childcount) == rand) {
            PrefToGen = Child.gameObject;
          }
        }
      }
      GameObject spawned = Instantiate(PrefToGen);
      // Restores the prefab's name in place of the "(Clone)" suffix Instantiate adds.
      spawned.name = PrefToGen.name;
      Vector3 pos = spawned.transform.position;
      Vector3 PosRoot = RootFall.transform.position;
      pos = PosRoot;
      pos.x += UnityEngine.Random.Range(-BoundXRootFall, BoundXRootFall);
      spawned.transform.position = pos;
      bool overlaps = false;
      // The new object is tested against every falling object. If any overlaps, it is destroyed
      // and TimeGen is left unchanged, so spawning retries next frame.
      foreach (Transform Child in RootFall.transform) {
        if (Collis(RendSize(Child.gameObject), RendSize(spawned))) {
          overlaps = true;
        }
      }
      
      if (!overlaps) {
        TimeGen = myTime + UnityEngine.Random.Range(MaxTimeGen / 4f, MaxTimeGen);
        ObjsData ObjD = new ObjsData(UnityEngine.Random.Range(0f, 4f), UnityEngine.Random.Range(5f, 12f),
                                     UnityEngine.Random.Range(0f, Mathf.PI * 2), UnityEngine.Random.Range(2f, 5f));
        Objs.Add(spawned, ObjD);
        // Parenting after the overlap loop keeps the object from being tested against itself.
        spawned.transform.parent = RootFall.transform;
      } else {
        Destroy(spawned);
      }
    }
  }

  void ObjsMover() {
    foreach (Transform Child in RootFall.transform) {
      Vector3 pos = Child.position;
      if (Objs.ContainsKey(Child.gameObject)) {
        ObjsData ObjD = Objs[Child.gameObject];
        // Speeds are per 60-fps frame scaled by deltaTime. The 1 + sin factor swings x speed from
        // 0 to 2 × SpX, so objects drift right at a varying pace and never left. For example, SpX
        // 2 at a sine peak moves 4 units per frame.
        pos.x += ObjD.SpX * Time.deltaTime * 60 * (1 + (1 * Mathf.Sin(myTime * ObjD.period + ObjD.faza)));
        pos.y -= ObjD.SpY * Time.deltaTime * 60;
        Child.position = pos;
      } else {
        // A falling child with no entry logs an error and pauses the editor.
        Debug.LogError("NOT KEY " + Child.name);
        Debug.Break();
      }
    }
  }

  void ObjsDestroyer() {
    foreach (Transform Child in RootFall.transform) {
      // Removed once its top edge is below the screen bottom.
      if (RendSize(Child.gameObject).yMax < screen.yMin) {
        Objs.Remove(Child.gameObject);
        Destroy(Child.gameObject);
      }
    }
  }

  /// <summary>
  /// Order: spawn, move, cull, then handle input.
  /// </summary>
  void ObjsController() {
    ObjsGenerator();
    ObjsMover();
    ObjsDestroyer();
    TouchControl();
  }

  void TouchControl() {
    // On press, every falling object under the pointer leaves Objs, so the mover stops driving it.
    // It moves to Tap_ROOT with z lowered by 40.
    if (Input.GetMouseButtonDown(0)) {
      foreach (Transform Child in RootFall.transform) {
        if (ifTap(Child.gameObject)) {
          Objs.Remove(Child.gameObject);
          Child.parent = RootTap.transform;
          Vector3 pos = Child.position;
          pos.z -= 40;
          Child.position = pos;
        }
      }
    }
    // While held, only the first child of Tap_ROOT follows the pointer in x and y, and its z is
    // kept.
    if (Input.GetMouseButton(0)) {
      Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
      Vector3 pointer = r.origin;
      if (RootTap.transform.childCount > 0) {
        Transform Child = RootTap.transform.GetChild(0);
        Vector3 pos = Child.position;
        pos.x = pointer.x;
        pos.y = pointer.y;
        Child.position = pos;
      }
    }
  }

  #endregion

  /// <summary>
  /// Returns true when a legacy Animation is present, and also when neither component exists, after
  /// logging an error. It is false only for an Animator without Animation.
  /// </summary>
  bool AnimationOrAnimator(GameObject Obj) {
    Animator animator = Obj.GetComponent<Animator>();
    Animation legacyAnimation = Obj.GetComponent<Animation>();
    if ((animator == null) && (legacyAnimation == null)) {
      Debug.LogError(Obj.name + " has no Anim Component!!!");
      return true;
    }
    if (legacyAnimation != null) {
      return true;
    }
    return false;
  }

  void Start() {
    Application.targetFrameRate = 60;
    RootFall = GameObject.Find("Fall_ROOT");
    RootTap = GameObject.Find("Tap_ROOT");
    RootTheEnd = GameObject.Find("TheEnd_ROOT");
    // CatchObj is the CatchNum-th child, counted from 1. For example, 4 gives the fourth child,
    // and too few children leave it null.
    int childcount = 0;
    foreach (Transform Child in RootSource.transform) {
      if ((++childcount) == CatchNum) {
        CatchObj = Child.gameObject;
      }
    }
    ScreenVars();
    // For legacy objects, each TapClips slot gets the object whose clip has that name, with
    // PersHEAD matches overwriting Pers. For Animator objects, the slot is chosen by whether the
    // name contains "HEAD".
    ObjsWhereClip = new GameObject[TapClips.Length];
    if (AnimationOrAnimator(Pers)) {
      foreach (AnimationState clip in Pers.GetComponent<Animation>()) {
        for (int i = 0; i < TapClips.Length; i++) {
          if (clip.name == TapClips[i]) {
            ObjsWhereClip[i] = Pers;
          }
        }
      }
    }
    if (AnimationOrAnimator(PersHEAD)) {
      foreach (AnimationState clip in PersHEAD.GetComponent<Animation>()) {
        for (int i = 0; i < TapClips.Length; i++) {
          if (clip.name == TapClips[i]) {
            ObjsWhereClip[i] = PersHEAD;
          }
        }
      }
    }
    if (!AnimationOrAnimator(Pers)) {
      for (int i = 0; i < TapClips.Length; i++) {
        if (!TapClips[i].Contains("HEAD")) {
          ObjsWhereClip[i] = Pers;
        }
      }
    }
    if (!AnimationOrAnimator(PersHEAD)) {
      for (int i = 0; i < TapClips.Length; i++) {
        if (TapClips[i].Contains("HEAD")) {
          ObjsWhereClip[i] = PersHEAD;
        }
      }
    }
  }
  bool prv = true;
  /// <summary>
  /// myTime is the game clock that spawn timing and the sine sway are measured against.
  /// </summary>
  void Update() {
    myTime += Time.deltaTime;
    ObjsController();
  }
}
