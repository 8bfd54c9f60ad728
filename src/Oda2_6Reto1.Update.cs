/*
 * Drives a drag-and-drop exercise, frame by frame, on the screens pantalla3, pantalla4 and
 * pantalla5 under reto1, where rand picks between child layouts named 1 and 2. Each frame copies
 * platanos into the active screen's banana counter, then raycasts the first touch or the mouse to
 * pick up, move and release an element. The fields elem, posIni and dragging carry a drag across
 * frames: a press sets them, moves read them, and a release judges the drop. On pantalla4 a drop
 * snaps to a slot or swaps with a sibling; on pantalla5 it is judged against benches, counted in
 * cont2, and may schedule correcto.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Text = UnityEngine.UI.Text;
using Image = UnityEngine.UI.Image;


public partial class Oda2_6Reto1 : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // The screens are checked in the fixed order pantalla3, pantalla4, pantalla5, and only the
        // first one found active gets its counter updated. activeInHierarchy is false when the
        // screen or any parent is inactive, so with all three hidden no counter is touched this
        // frame. Transform.Find looks up a direct child by name and returns null when it is
        // absent, so each screen name reached here must exist under reto1, or the .gameObject
        // access throws.
        if (reto1.transform.Find("pantalla3").gameObject.activeInHierarchy) {
            // The counter is the first child of the screen's bananas node and must carry a Text
            // component. Concatenating with an empty string turns the number into text, so
            // platanos = 12 shows as 12. This runs every frame, so any change to platanos made
            // elsewhere shows by the next frame without an explicit refresh call.
            reto1.transform.Find("pantalla3").Find("bananas").GetChild(0).GetComponent<Text>().text = "" + platanos;
        } else if (reto1.transform.Find("pantalla4").gameObject.activeInHierarchy) {
            // rand picks which layout holds the live counter: 0 selects child 1 and any other
            // value selects child 2. The same mapping is used for every layout lookup further
            // down, so whichever child rand selects must contain every named node that the code
            // reaches through it.
            if(rand==0){
                reto1.transform.Find("pantalla4").Find("1").Find("bananas").GetChild(0).GetComponent<Text>().text = "" + platanos;
            } else {
                reto1.transform.Find("pantalla4").Find("2").Find("bananas").GetChild(0).GetComponent<Text>().text = "" + platanos;
            }
        } else if (reto1.transform.Find("pantalla5").gameObject.activeInHierarchy) {
            // Same rand mapping for pantalla5. Its selected layout also needs a bananas node whose
            // first child has a Text, because the counter is written there while the bench
            // exercise on that screen runs.
            if(rand==0){
                reto1.transform.Find("pantalla5").Find("1").Find("bananas").GetChild(0).GetComponent<Text>().text = "" + platanos;
            } else {
                reto1.transform.Find("pantalla5").Find("2").Find("bananas").GetChild(0).GetComponent<Text>().text = "" + platanos;
            }
        }

        // Fallback point used when there is neither a touch nor a mouse. Unless some collider
        // reaches as far as (-100000, -100000), the raycast below then hits nothing, hit.collider
        // stays null, and no drag can start this frame.
        Vector3 p = new Vector3(-100000, -100000, 0);
        // Touch takes priority over the mouse. With at least one finger down, only the first touch
        // (index 0) drives picking and dragging, and any further fingers are ignored.
        if (Input.touchCount > 0) {
            // Touch positions are 2D, so the screen point passed in has z = 0. With an
            // orthographic main camera that still gives the correct world x and y. Camera.main
            // must find a camera, otherwise this call throws.
            p = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                      
        } else if (Input.mousePresent) {
            // The mouse position is read whenever a mouse is present, even with no button held, so
            // p follows the cursor every frame; the press, move and release tests below decide
            // whether the point is used.
            p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
                
        // A zero direction turns the 2D raycast into a point test: it reports a collider that
        // contains p, if there is one. The Vector3 p converts to a Vector2 here, dropping its z.
        // The hit is computed every frame but is read only when a press starts.
        RaycastHit2D hit = Physics2D.Raycast(p, Vector2.zero);

        // && binds tighter than ||, so this reads as (first touch just began) or (left mouse
        // button pressed this frame). Either source alone can start a drag, and a touch that is
        // already moving or resting does not pick again.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)) {
            // Any exception in this block is swallowed. A press on empty space, where hit.collider
            // is null, or on an object whose parent chain is too short for the test below,
            // therefore starts no drag and leaves elem and dragging as they were.
            try {
                // Two kinds of element can be dragged: one two levels below a node named papeles,
                // or a direct child of a node named changos. The grandparent test runs first, so
                // if the collider's parent has no parent of its own, parent.parent.name throws
                // and, because of the catch, the changos test is never reached for it; a changos
                // node therefore needs a parent for its children to be draggable.
                if (hit.collider.gameObject.transform.parent.parent.name == "papeles" || hit.collider.gameObject.transform.parent.name=="changos") {
                    // The collider's own GameObject becomes the dragged element. Everything below
                    // moves, snaps and reads the name of this object, not of its papeles or
                    // changos ancestor.
                    elem = hit.collider.gameObject;
                    // posIni keeps the world position at pick-up. Release branches use it to send
                    // the element back after a wrong or missed drop, and the pantalla4 swap pass
                    // hands it to the sibling that the element displaces.
                    posIni = elem.transform.position;
                    // Moving the element to the end of its parent's child list makes a UI element
                    // draw above its siblings, both while it is dragged and after it is dropped.
                    elem.transform.SetAsLastSibling();
                    // dragging stays true across frames until a release clears it; the move block
                    // follows the pointer only while it is set.
                    dragging = true;
                }
            } catch {
            }                                   
        }

        // Reads as (first touch moved) or (left mouse button held). The mouse half is already true
        // on the press frame, so with a mouse the element jumps to the cursor in the same frame it
        // is picked up; a touch only starts following once its phase becomes Moved.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetMouseButton(0)) {
            // Without an active drag, moving the pointer changes nothing; this also covers a press
            // that hit nothing or hit an element that is not draggable.
            if (dragging) {
                float extra = 0;

                // Touch input places the element 0.5 world units above the contact point, while
                // the mouse gets no offset. Example: a touch at world (2, 1) puts the element at
                // (2, 1.5), and a mouse at the same point puts it at (2, 1).
                if (Input.touchCount > 0) {
                    extra = 0.5f;
                }

                // Only x and y follow the pointer; z is kept from the element itself, so its depth
                // does not change while it is dragged. The offset is in world units, so its
                // on-screen size depends on the camera's zoom.
                elem.transform.position = new Vector3(p.x, p.y+extra, elem.transform.position.z);               
                // Rotation is reset to identity during the drag, which straightens an element
                // whose resting rotation is tilted. On pantalla4, a drop that misses every slot
                // restores the tilt stored in posiciones. The element must carry a RectTransform,
                // or GetComponent returns null and this line throws.
                elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
            }
        }

        // Reads as (first touch ended) or (left mouse button released this frame). This is where a
        // drop is judged, and the outcome depends on which screen is active at that moment.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetMouseButtonUp(0)) {
            // A release with no drag in progress does nothing. With a drag, the active screen
            // decides the outcome; on pantalla3, or when neither pantalla4 nor pantalla5 is
            // active, the element simply stays where it was let go.
            if (dragging) {
                // pantalla4 handles a drop in two passes. First it snaps elem to a slot or sends
                // it home, then it looks for a sibling in the indexP group to swap places with.
                // The second pass measures from wherever the first pass left the element.
                if (reto1.transform.Find("pantalla4").gameObject.activeInHierarchy) {
                    // The rand test and the layout-2 slot tests form one if/else chain. When rand
                    // is 0, only layout 1 slots are tried, even if a layout-2 slot is nearer;
                    // otherwise control falls through to the layout-2 tests that follow this
                    // block.
                    if(rand==0){
                        // Slots are the children 0 to 9 of the layout's posiciones node, tested in
                        // that order, and the first one closer than 0.5 world units wins. Example:
                        // a drop 0.3 from slot 2 and 0.4 from slot 3 snaps to slot 2, because slot
                        // 3 is never tested. Every slot the chain reaches must exist, since a
                        // missing one makes Find return null and the .position read throws.
                        if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("0").position) < 0.5f) {
                            // Snapping copies the slot's world position exactly, including its z,
                            // so the dropped element also takes on the slot's depth.
                            elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("0").position;
                            // A snapped element always ends level, with identity rotation,
                            // whatever tilt is stored for it in posiciones.
                            elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                            // dragging is cleared here and again at the end of the release block;
                            // the second clear covers the screens and names that set nothing.
                            dragging = false;
                        } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("1").position) < 0.5f) {
                            elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("1").position;
                            elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                            dragging = false;
                        } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("2").position) < 0.5f) {
                            elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("2").position;
                            elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                            dragging = false;
                        } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("3").position) < 0.5f) {
                            elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("3").position;
                            elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                            dragging = false;
                        } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("4").position) < 0.5f) {
                            elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("4").position;
                            elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                            dragging = false;
                        } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("5").position) < 0.5f) {
                            elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("5").position;
                            elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                            dragging = false;
                        } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("6").position) < 0.5f) {
                            elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("6").position;
                            elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                            dragging = false;
                        } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("7").position) < 0.5f) {
                            elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("7").position;
                            elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                            dragging = false;
                        } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("8").position) < 0.5f) {
                            elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("8").position;
                            elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                            dragging = false;
                        } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("9").position) < 0.5f) {
                            elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("9").position;
                            elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                            dragging = false;
                        } else {
                            // The element's name is parsed as an integer index, so it must be a
                            // plain number such as 3 that is in range for papeles; any other name
                            // makes int.Parse or the indexer throw. The stored entry is read as a
                            // Vector3 and applied as a local position, relative to the element's
                            // parent, unlike the world positions used elsewhere in this method.
                            elem.transform.localPosition = (Vector3)papeles[int.Parse(elem.name)];
                            // The matching posiciones entry is read as a Quaternion, so the home
                            // rotation, possibly tilted, comes back after the drag levelled it.
                            // Example: an element named 4 takes papeles[4] as its local position
                            // and posiciones[4] as its rotation.
                            elem.transform.GetComponent<RectTransform>().rotation = (Quaternion)posiciones[int.Parse(elem.name)];
                            // The home comes from the arrays, not from posIni, so the element
                            // returns to its resting place even when it was picked up from a slot.
                            dragging = false;
                        }
                    } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("0").position) < 0.5f) {
                        // The copied position is the layout-2 slot's world position; layout 1's
                        // slots are not consulted at all in this case.
                        elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("0").position;
                        elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        dragging = false;
                    } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("1").position) < 0.5f) {
                        elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("1").position;
                        elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        dragging = false;
                    } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("2").position) < 0.5f) {
                        elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("2").position;
                        elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        dragging = false;
                    } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("3").position) < 0.5f) {
                        elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("3").position;
                        elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        dragging = false;
                    } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("4").position) < 0.5f) {
                        elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("4").position;
                        elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        dragging = false;
                    } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("5").position) < 0.5f) {
                        elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("5").position;
                        elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        dragging = false;
                    } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("6").position) < 0.5f) {
                        elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("6").position;
                        elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        dragging = false;
                    } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("7").position) < 0.5f) {
                        elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("7").position;
                        elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        dragging = false;
                    } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("8").position) < 0.5f) {
                        elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("8").position;
                        elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        dragging = false;
                    } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("9").position) < 0.5f) {
                        elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("9").position;
                        elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        dragging = false;
                    } else {
                        elem.transform.localPosition = (Vector3)papeles[int.Parse(elem.name)];
                        elem.transform.GetComponent<RectTransform>().rotation = (Quaternion)posiciones[int.Parse(elem.name)];
                        dragging = false;
                    }
                    // Second pass: the swap check, which runs whatever the first pass decided. It
                    // measures from where that pass left the element, so a piece sent home is
                    // tested at its home and a snapped piece at its slot.
                    if(rand==0){
                        // The piece's own name picks the branch, and each branch skips the group
                        // child that bears the same name. The ten branches differ only in which
                        // child is skipped and in the order of the first five tests. An element
                        // whose name is not 0 to 9 matches no branch and skips this pass.
                        if (elem.name=="0") {
                            // indexP names the group under papeles whose children are compared. It
                            // is turned into text on each lookup, so indexP = 2 looks in
                            // papeles/2. It is read at release, so its value at that moment
                            // decides the group. A child within 0.5 of the element triggers a
                            // swap.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                // The dragged piece takes the sibling's exact world position.
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                // The sibling moves to posIni, where the dragged piece was at
                                // pick-up, which completes the exchange. Example: piece 0 picked
                                // up at (1, 0) and dropped 0.2 from sibling 1 at (3, 0) ends at
                                // (3, 0), and sibling 1 ends at (1, 0).
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            // These tests are separate ifs, not an else-if chain. After a swap,
                            // the piece sits where the previous sibling was, so the next test
                            // measures from there, and a sibling closer than 0.5 to that new spot
                            // swaps too and is also sent to posIni.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            // Child 3 of the group, tested even if a swap has already happened
                            // above.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            // Child 4. Children 0 to 4 are read without a null check, so every
                            // group used as indexP needs all of them, apart from the one the
                            // piece's name skips.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Children 5 to 9 are optional. Each is looked up once for the null
                            // test and again for the distance, so groups of different sizes can
                            // share this code. Example: a group with children 0 to 6 runs the
                            // tests for 5 and 6 and skips 7, 8 and 9.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                // Same 0.5 radius and the same exchange through posIni as for the
                                // required children.
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            // Child 6 of layout 1's group. Example for piece 0: with only children
                            // 0 to 5 present, this null test fails and the distance is never
                            // computed, so the missing child causes no exception.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            // Child 7. A swap here still hands posIni to this sibling, even when
                            // an earlier test in the same branch already sent another sibling
                            // there; both then share that point.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            // Child 8, guarded like 5 to 7. Example: piece 0 dropped at (4, 2)
                            // with child 8 at (4.3, 2): the distance 0.3 is under 0.5, so piece 0
                            // moves to (4.3, 2) and child 8 moves to posIni.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            // Child 9 closes the list for piece 0; no child beyond 9 is ever
                            // compared.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="1") {
                            // Piece 1 starts with child 0 and then jumps to 2, leaving out its own
                            // name; the swap mechanics are those of piece 0.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 2 for piece 1. Example: if piece 1 was dropped 0.4 from child
                            // 0 and swapped there, this test measures from child 0's former spot,
                            // not from the original drop point.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            // Child 3. Each required test repeats the full lookup from reto1, so
                            // renaming any node on the path pantalla4, 1, papeles breaks all of
                            // them at once.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            // Child 4, the last required test for piece 1.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // For piece 1 the optional range is the full 5 to 9, since its own
                            // name lies in the required range.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            // Child 6 is optional; groups that stop at 5 skip this test and the
                            // ones after it.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="2") {
                            // Piece 2 tests child 1 before child 0. Since each test is its own if,
                            // this order decides which sibling is swapped first when two lie in
                            // range, and so where the piece finally ends up.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            // Child 0, tested second for this piece.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 3 for piece 2, after both 1 and 0 have had their chance to
                            // move the piece.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            // Child 4 ends the required tests. If piece 2 swapped with 1 and then
                            // with 0, it now sits at child 0's former place, while 1 and 0 were
                            // both sent to posIni.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Optional tests for piece 2 run over the full 5 to 9.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="3") {
                            // Piece 3's required tests run 1, 2, 0, 4, again skipping its own
                            // name.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            // Child 2 for piece 3. A sibling just sent to posIni by an earlier
                            // test can be matched again only if posIni lies within 0.5 of the
                            // piece's new spot.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            // Child 0 is the third test for piece 3.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 4 closes the required list for piece 3, after child 0.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Optional tests for piece 3 start at 5.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="4") {
                            // Piece 4 runs 1, 2, 3 and then 0; child 4 is the one left out.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            // Child 2 for piece 4, measured from wherever a swap with child 1 may
                            // have left the piece.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            // Child 0 comes last among the required tests for piece 4, so it can
                            // only swap after any swap with 1, 2 or 3 has already moved the piece.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Piece 4's optional range is the full 5 to 9.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="5") {
                            // Piece 5 treats all of 0 to 4 as required, in the order 1, 2, 3, 4,
                            // 0.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            // Child 2 for piece 5; at this point child 1 may already have been
                            // swapped to posIni.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            // Child 3 for piece 5.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            // Child 4 for piece 5, tested before child 0.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Child 0, the last of the required five for piece 5.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // The optional list for piece 5 starts at 6, since its own name is
                            // excluded.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="6") {
                            // Piece 6: tests 0 to 4 (required), then 5, 7, 8 and 9 if present.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                // From piece 6 on, child 0 comes first, so a drop near both child
                                // 0 and child 1 swaps with 0 before 1 is measured from the new
                                // spot.
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 1 for piece 6, measured after any swap with child 0.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            // Child 2 for piece 6.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Optional child 5 is compared by piece 6, and a swap sends it to
                            // posIni like any other sibling.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            // Child 7 for piece 6; child 6 itself is never compared here.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            // Child 8 for piece 6, optional.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            // Child 9, the last test for piece 6 in layout 1.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="7") {
                            // Piece 7: tests 0 to 4 (required), then 5, 6, 8 and 9 if present.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                // Piece 7: a swap with child 0 here sends that child to posIni,
                                // the spot piece 7 left when it was picked up.
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 1 for piece 7.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Optional child 5 for piece 7.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            // Child 6 for piece 7, present only in groups of at least seven
                            // children named 0 to 6 or more.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            // Child 8 for piece 7; the test for 7 itself is absent.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            // Child 9, the final test for piece 7.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="8") {
                            // Piece 8: tests 0 to 4 (required), then 5, 6, 7 and 9 if present.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                // Piece 8's branch has the same shape; indexP is read at release
                                // time, not at pick-up.
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 1 for piece 8.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Optional child 5 for piece 8.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            // Child 6 for piece 8.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            // Child 7 for piece 8.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            // Child 9, the final optional test for piece 8.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="9") {
                            // Piece 9: tests 0 to 4 (required), then 5 to 8 if present.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                // Piece 9 is the last name handled in layout 1; after this branch
                                // nothing on pantalla4 moves the piece again.
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 1 for piece 9.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Optional child 5 for piece 9.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            // Child 6 for piece 9.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            // Child 7 for piece 9.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            // Child 8 is the last test for piece 9. No swap branch touches
                            // dragging; the end of the release block clears it.
                            if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                        }
                    } else {
                        // Layout 2 swap pass, used when rand is not 0. It repeats the layout-1
                        // structure but looks under pantalla4, 2, papeles and the indexP group.
                        if (elem.name=="0") {
                            // Piece 0 in layout 2 starts with child 1, with its own name left out.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            // Child 2 for piece 0 in layout 2, measured from where a swap with
                            // child 1 may have moved it.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Optional children begin at 5 for piece 0 in layout 2 as well.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            // Child 6 for piece 0 in layout 2, optional.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            // Child 7 for piece 0 in layout 2.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            // Child 8 for piece 0 in layout 2.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            // Child 9 ends piece 0's tests in layout 2.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="1") {
                            // Piece 1 in layout 2 tests 0, then 2, 3 and 4.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 2 for piece 1 in layout 2.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Optional tests for piece 1 in layout 2 cover 5 to 9.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="2") {
                            // Piece 2 in layout 2 keeps the layout-1 order of 1, 0, 3, 4.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            // Child 0 is second; an earlier swap with child 1 changes the point
                            // this distance is measured from.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 3 for piece 2 in layout 2.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Optional tests for piece 2 in layout 2 start at 5.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="3") {
                            // Piece 3 in layout 2 runs 1, 2, 0, 4, the same as in layout 1.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            // Child 2 for piece 3 in layout 2.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            // Child 0 for piece 3 in layout 2, third in order.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 4 closes piece 3's required tests in layout 2.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Optional range 5 to 9 for piece 3 in layout 2.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="4") {
                            // Piece 4 in layout 2 runs 1, 2, 3, 0.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            // Child 2 for piece 4 in layout 2.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            // Child 3 for piece 4 in layout 2.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            // Child 0 is the fourth required test for piece 4.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Optional range 5 to 9 for piece 4 in layout 2.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="5") {
                            // Piece 5 in variant "2": tests 0 to 4 (required), then 6 to 9 if
                            // present.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                // Here the first required test for piece 5 is child 0, whereas in
                                // layout 1 piece 5 starts at child 1. With two siblings in range,
                                // the swaps therefore happen in a different order in the two
                                // layouts.
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 1 for piece 5 in layout 2, measured after any swap with child
                            // 0.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // For piece 5 in layout 2 the optional tests resume at 6.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="6") {
                            // Piece 6 in variant "2": tests 0 to 4 (required), then 5, 7, 8 and 9
                            // if present.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                // Piece 6 in layout 2 tests in the same order as in layout 1.
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 1 for piece 6 in layout 2.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Optional child 5 for piece 6 in layout 2.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            // Child 7 for piece 6 in layout 2; child 6 is skipped.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="7") {
                            // Piece 7 in variant "2": tests 0 to 4 (required), then 5, 6, 8 and 9
                            // if present.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                // Piece 7 in layout 2: a match with child 0 moves the piece there
                                // and sends child 0 to posIni.
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 1 for piece 7 in layout 2.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Optional child 5 for piece 7 in layout 2.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            // Child 8 for piece 7 in layout 2, after 6; child 7 is skipped.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="8") {
                            // Piece 8 in variant "2": tests 0 to 4 (required), then 5, 6, 7 and 9
                            // if present.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                // Piece 8 in layout 2 starts at child 0, like pieces 6, 7 and 9.
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 1 for piece 8 in layout 2.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Optional child 5 for piece 8 in layout 2.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            // Child 9 for piece 8 in layout 2, after skipping 8.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position = posIni;
                                }
                            }
                        } else if (elem.name=="9") {
                            // Piece 9 in variant "2": tests 0 to 4 (required), then 5 to 8 if
                            // present.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position) < 0.5f) {
                                // Last name branch of the layout-2 swap pass; after it, control
                                // reaches the final clear of dragging.
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position = posIni;
                            }
                            // Child 1 for piece 9 in layout 2.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position = posIni;
                            }
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position) < 0.5f) {
                                elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position;
                                reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position = posIni;
                            }
                            // Optional child 5 for piece 9 in layout 2.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position = posIni;
                                }
                            }
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position = posIni;
                                }
                            }
                            // Child 8, the final test on pantalla4.
                            if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8") != null) {
                                if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position) < 0.5f) {
                                    elem.transform.position = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position;
                                    reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position = posIni;
                                }
                            }
                        }
                    }
                }
                else if (reto1.transform.Find("pantalla5").gameObject.activeInHierarchy) {
                    // pantalla5 judges a drop against four benches, the children 0 to 3 of bancas.
                    // Each piece name 0 to 3 has one correct bench: with rand 0 the pairs are
                    // piece 0 to bench 2, 1 to 3, 2 to 0 and 3 to 1; otherwise 0 to 3, 1 to 2, 2
                    // to 1 and 3 to 0. Drops count within 2 units unless noted.
                    if(rand==0){
                        // Piece 0 in layout 1: the wrong benches 3, 0 and 1 are tested first as
                        // one chain, then the correct bench 2 in a separate if.
                        if (elem.name=="0") {
                            // A drop within 2 units of bench 3 is a wrong answer. Wrong benches
                            // are tested before the correct one, so a drop within 2 of both bench
                            // 3 and bench 2 is judged wrong.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("3").position) < 2f) {
                                // The error sound plays on audios[1] at volume 0.7. The success
                                // sound uses the same source and volume, so both share one
                                // channel.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                // Shows the incorrecto panel of the active layout; nothing in this
                                // method hides it again.
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").gameObject.SetActive(true);
                                // Inside incorrecto there must be a retro node with a child named
                                // after each piece, 0 to 3. The child matching the dragged piece
                                // is switched on, so the feedback depends on which piece was
                                // misplaced, not on which bench it hit.
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                // The piece goes back to posIni before it is hidden, so if it is
                                // shown again later it reappears where it was picked up.
                                elem.transform.position = posIni;
                                // Hiding the piece uses it up: an inactive object's collider no
                                // longer answers the raycast, so it cannot be dragged again.
                                elem.SetActive(false);
                                dragging = false;
                                // cont2 rises by one for this wrong answer; correct answers below
                                // add one as well.
                                cont2++;
                                // The correct bench for piece 0, bench 2, is hidden after a wrong
                                // answer, which removes it as a target.
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("2").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("0").position) < 2f) {
                                // Bench 0 is a second wrong target for piece 0, with the same
                                // outcome as bench 3.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("2").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("1").position) < 2f) {
                                // Bench 1, the last wrong target for piece 0.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("2").gameObject.SetActive(false);
                            }
                            // This test is not chained to the wrong-bench tests, so it also runs
                            // after a wrong answer, when the piece is already back at posIni and
                            // hidden. The repeated name test is always true inside this branch.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("2").position) < 2f && elem.name=="0") {
                                // On a correct drop the piece disappears.
                                elem.SetActive(false);
                                audios[1].volume = 0.7f;
                                // Correct answers play burbuja_explota instead of the error clip,
                                // on the same source.
                                playSound("burbuja_explota", audios[1]);
                                // The bench's Animator is told to play the state named globo, so
                                // the bench needs an Animator with that state.
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("2").GetComponent<Animator>().Play("globo");
                                // Invoke calls the method named correcto on this component after
                                // 0.5 seconds, so the pop sound and animation start first. The
                                // method is found by its name in this string, so renaming correcto
                                // without updating it stops the call.
                                Invoke("correcto", 0.5f);
                                dragging = false;
                                // cont2 rises by one for a correct answer, just as for a wrong
                                // one.
                                cont2++;
                            } else {
                                // With bench 2 out of range, the piece returns to posIni and,
                                // unless a wrong branch above hid it, stays active and can be
                                // tried again.
                                elem.transform.position = posIni;
                                dragging = false;
                            }
                        } else if (elem.name=="1") {
                            // Piece 1 in layout 1: benches 0, 2 and 1 are wrong, tested in that
                            // order, and bench 3 is correct. Here the correct test belongs to the
                            // same else-if chain, so it runs only when no wrong bench matched.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("0").position) < 2f) {
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                // A wrong answer for piece 1 hides bench 3, its correct bench.
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("3").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("2").position) < 2f) {
                                // Bench 2 is wrong for piece 1.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("3").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("1").position) < 2f) {
                                // Bench 1 is wrong for piece 1.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("3").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("3").position) < 2f && elem.name=="1") {
                                // Correct drop of piece 1 on bench 3: the piece hides, the pop
                                // sound plays, bench 3 plays globo, and correcto follows after 0.5
                                // seconds.
                                elem.SetActive(false);
                                audios[1].volume = 0.7f;
                                playSound("burbuja_explota", audios[1]);
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("3").GetComponent<Animator>().Play("globo");
                                Invoke("correcto", 0.5f);
                                dragging = false;
                                cont2++;
                            } else {
                                // No bench within range: the piece goes back to posIni and stays
                                // usable.
                                elem.transform.position = posIni;
                                dragging = false;
                            }
                        } else if (elem.name=="2") {
                            print("Mole");
                            // Piece 2 in layout 1 uses three radii: 2 for the wrong benches 2 and
                            // 3, 1 for the wrong bench 1, and 2.8 for its correct bench 0.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("2").position) < 2f) {
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                // A wrong answer for piece 2 hides bench 0, its correct bench.
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("0").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("3").position) < 2f) {
                                // Bench 3, wrong for piece 2 within 2 units.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("0").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("1").position) < 1f) {
                                // Bench 1 counts as wrong only within 1 unit. Example: a drop 1.5
                                // from bench 1 and 2.5 from bench 0 is not judged wrong here, and
                                // the test below accepts it because 2.5 is under 2.8.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("0").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("0").position) < 2.8f && elem.name == "2") {
                                // The correct bench 0 accepts drops up to 2.8 units away, wider
                                // than the 2 used elsewhere, but it is reached only after all
                                // three wrong tests have failed.
                                elem.SetActive(false);
                                audios[1].volume = 0.7f;
                                playSound("burbuja_explota", audios[1]);
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("0").GetComponent<Animator>().Play("globo");
                                Invoke("correcto", 0.5f);
                                dragging = false;
                                cont2++;
                            } else {
                                // Out of range of every bench: back to posIni, still active.
                                elem.transform.position = posIni;
                                dragging = false;
                            }
                        } else if (elem.name=="3") {
                            // Piece 3 in layout 1: wrong benches 2, 3 and 0, correct bench 1.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("2").position) < 2f) {
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                // Bench 1, the correct one for piece 3, is hidden after a wrong
                                // answer.
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("1").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("3").position) < 2f) {
                                // Bench 3, wrong for piece 3.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("1").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("0").position) < 2f) {
                                // Bench 0, wrong for piece 3.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("1").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("1").position) < 2f && elem.name=="3") {
                                // Correct drop of piece 3 on bench 1. Here the sound, animation
                                // and timer start before the piece is hidden; the end state
                                // matches that of the other pieces.
                                audios[1].volume = 0.7f;
                                playSound("burbuja_explota", audios[1]);
                                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("1").GetComponent<Animator>().Play("globo");
                                Invoke("correcto", 0.5f);
                                // Hiding the piece after Invoke makes no difference to correcto,
                                // which runs 0.5 seconds later either way.
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                            } else {
                                // Missed every bench: piece 3 returns to posIni.
                                elem.transform.position = posIni;
                                dragging = false;
                            }
                        }
                    } else {
                        // Layout 2 pieces follow the same scheme with a different bench mapping.
                        // Piece 0 is wrong on benches 2, 0 and 1 and correct on bench 3, which is
                        // tested in a separate if.
                        if (elem.name=="0") {
                            // Bench 2, wrong for piece 0 in layout 2.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("2").position) < 2f) {
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                // Bench 3 is piece 0's correct bench in layout 2, so it is the one
                                // hidden after a wrong answer.
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("3").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("0").position) < 2f) {
                                // Bench 0, wrong for piece 0 in layout 2.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("3").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("1").position) < 2f) {
                                // Bench 1, wrong for piece 0 in layout 2.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("3").gameObject.SetActive(false);
                            }
                            // Separate from the wrong-bench chain, as for piece 0 in layout 1, so
                            // a piece already sent back and hidden is measured again from posIni.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("3").position) < 2f && elem.name=="0") {
                                audios[1].volume = 0.7f;
                                playSound("burbuja_explota", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("3").GetComponent<Animator>().Play("globo");
                                Invoke("correcto", 0.5f);
                                // The piece is hidden after the sound and the scheduled correcto
                                // call, the same order as piece 3 in layout 1.
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                            } else {
                                // Out of range of bench 3: back to posIni.
                                elem.transform.position = posIni;
                                dragging = false;
                            }
                        } else if (elem.name=="1") {
                            // Piece 1 in layout 2: wrong on benches 0, 3 and 1, correct on bench
                            // 2.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("0").position) < 2f) {
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                // Bench 2 is hidden after a wrong answer for piece 1 in layout 2.
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("2").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("3").position) < 2f) {
                                // Bench 3, wrong for piece 1 in layout 2.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("2").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("1").position) < 2f) {
                                // Bench 1, wrong for piece 1 in layout 2.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("2").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("2").position) < 2f && elem.name=="1") {
                                // Correct drop of piece 1 on bench 2 in layout 2.
                                elem.SetActive(false);
                                audios[1].volume = 0.7f;
                                playSound("burbuja_explota", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("2").GetComponent<Animator>().Play("globo");
                                Invoke("correcto", 0.5f);
                                dragging = false;
                                cont2++;
                            } else {
                                // No bench within 2 units: the piece returns and can be dragged
                                // again.
                                elem.transform.position = posIni;
                                dragging = false;
                            }
                        } else if (elem.name=="2") {
                            // Piece 2 in layout 2: wrong on benches 2, 3 and 0, correct on bench
                            // 1, all with a radius of 2, unlike piece 2 in layout 1.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("2").position) < 2f) {
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                // Bench 1 is hidden after a wrong answer for piece 2 in layout 2.
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("1").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("3").position) < 2f) {
                                // Bench 3, wrong for piece 2 in layout 2.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("1").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("0").position) < 2f) {
                                // Bench 0, wrong for piece 2 in layout 2.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("1").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("1").position) < 2f && elem.name=="2") {
                                // Correct drop of piece 2 on bench 1 in layout 2.
                                elem.SetActive(false);
                                audios[1].volume = 0.7f;
                                playSound("burbuja_explota", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("1").GetComponent<Animator>().Play("globo");
                                Invoke("correcto", 0.5f);
                                dragging = false;
                                cont2++;
                            } else {
                                // Out of range: back to posIni.
                                elem.transform.position = posIni;
                                dragging = false;
                            }
                        } else if (elem.name=="3") {
                            // Piece 3 in layout 2: wrong on benches 2, 3 and 1, correct on bench
                            // 0.
                            if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("2").position) < 2f) {
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                // Bench 0 is hidden after a wrong answer for piece 3 in layout 2.
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("0").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("3").position) < 2f) {
                                // Bench 3, wrong for piece 3 in layout 2.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("0").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("1").position) < 2f) {
                                // Bench 1, wrong for piece 3 in layout 2.
                                audios[1].volume = 0.7f;
                                playSound("Sound_error", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").gameObject.SetActive(true);
                                reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(true);
                                elem.transform.position = posIni;
                                elem.SetActive(false);
                                dragging = false;
                                cont2++;
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("0").gameObject.SetActive(false);
                            } else if (Vector3.Distance(elem.transform.position, reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("0").position) < 2f && elem.name=="3") {
                                // Correct drop of piece 3 on bench 0 in layout 2.
                                elem.SetActive(false);
                                audios[1].volume = 0.7f;
                                playSound("burbuja_explota", audios[1]);
                                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("0").GetComponent<Animator>().Play("globo");
                                Invoke("correcto", 0.5f);
                                dragging = false;
                                cont2++;
                            } else {
                                // Missed every bench: the piece returns to posIni.
                                elem.transform.position = posIni;
                                dragging = false;
                            }
                        }
                    }
                }


                // Final clear for every drop on every screen, including pantalla3 and pantalla5
                // pieces whose name matches no branch; those stay where they were released.
                dragging = false;
            }
        }
        // Typewriter reveal, independent of dragging. It runs every frame while animationStarted
        // is set, and nothing here turns that flag off.
        if (animationStarted) {
            // timeAnimation counts down by frame time, so when it starts at timeTotal the reveal
            // lasts timeTotal seconds whatever the frame rate.
            timeAnimation -= Time.deltaTime;
            // Clamping at 0 keeps the computed length from going past text.Length once the timer
            // runs out.
            if (timeAnimation <= 0) {
                timeAnimation = 0;
            }
            // Characters shown are (elapsed / timeTotal) times text.Length, truncated. Example:
            // timeTotal 2, timeAnimation 1.5 and a 40-character text give (0.5 × 40) / 2 = 10
            // characters, and at 0 the whole text shows. timeTotal must be non-zero, and
            // timeAnimation must not exceed timeTotal, or the length turns negative and Substring
            // throws.
            label.text = text.Substring(0, (int)((timeTotal-timeAnimation)*text.Length/timeTotal));
        }

          
    }
}
