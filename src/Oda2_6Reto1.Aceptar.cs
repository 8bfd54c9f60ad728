/*
 * Handles every confirm button of the first challenge by comparing the pressed Button with the
 * btnAceptar fields and running the matching branch, which toggles named children under reto1,
 * plays cues through audios[1] and moves shared fields forward. btnAceptar0 picks variant "1" or
 * "2" at random and builds the first round, and most later branches come in pairs, one per
 * variant. Each round keeps a template int1, a visible working copy int2 and a hidden spare int3,
 * checks the copy's piece positions against markers, and counts attempts in oportunidad. indexP
 * steps through rounds 0 to 3 and platanos collects points. The last branches store platanos and
 * switch from reto1 to reto2.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class Oda2_6Reto1 : MonoBehaviour
{
    /// <summary>
    /// Click handler shared by all confirm buttons. Branches read and write indexP, oportunidad,
    /// int1, int2, int3, papeles, posiciones and platanos, so the order in which the player reaches
    /// them matters. btnAceptar0 or a round-building branch must run before the retry branches,
    /// because those call int2 and int3 directly.
    /// </summary>
    private void aceptar(Button boton)
    {
        // Buttons are compared by reference from the top down and only the first match runs, so
        // each Button should be assigned to only one of these fields. A button that matches none
        // of them does nothing.
        if (boton == btnAceptar0)   //generar el reto aleatorio
        {
            // Range with int arguments excludes the upper bound, so rand is 0 or 1. 0 opens
            // variant "1" and 1 opens variant "2" of pantalla4, and each paired branch below acts
            // only on the variant it names.
            rand = UnityEngine.Random.Range(0, 2);

            // Every sound in this method goes through audios[1], so the 0.7 volume is set again
            // right before each cue.
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);

            // The pop child is hidden before its parent pantalla3, so it stays hidden if pantalla3
            // is activated again later.
            reto1.transform.Find("pantalla3").Find("pop").gameObject.SetActive(false);
            reto1.transform.Find("pantalla3").gameObject.SetActive(false);
            reto1.transform.Find("pantalla4").gameObject.SetActive(true);

            if (rand == 0)
            {
                // Variant "1": the template for the current round sits under papeles and is named
                // after the round number indexP.
                reto1.transform.Find("pantalla4").Find("1").gameObject.SetActive(true);

                // int1 is the template child itself. It stays in the scene but is hidden below, so
                // it can serve as the source for copies without being shown.
                int1 = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).gameObject;
                // Two copies are made. int2 is shown for the first attempt, and int3 is a hidden
                // spare that btnAceptar7 activates after a failed attempt.
                int2 = Instantiate(reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).gameObject);
                int3 = Instantiate(reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).gameObject);

                // SetParent keeps the world position by default, so both copies are then placed at
                // the parent's local origin with unit scale.
                int2.transform.SetParent(reto1.transform.Find("pantalla4").Find("1").Find("papeles").transform);
                int3.transform.SetParent(reto1.transform.Find("pantalla4").Find("1").Find("papeles").transform);
                int2.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                int2.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                int3.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                int3.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

                // Only int2 ends up visible; the template and the spare are both hidden.
                int2.SetActive(true);
                int3.SetActive(false); int1.SetActive(false);
                // Instantiate adds a clone suffix to names, so both copies are renamed to the
                // round number. Moving int2 to the first sibling puts it ahead of the template and
                // the spare, which share that name, in later Find(indexP.ToString()) lookups under
                // papeles.
                int2.name = indexP.ToString();
                int3.name = indexP.ToString();
                int2.transform.SetAsFirstSibling();

                // The child count and both loops go through that same name lookup. For example, a
                // template with five children gives hijos 5, and each list gains five entries in
                // child order.
                hijos = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).childCount;
                for (int z = 0; z < hijos; z++)
                {
                    // papeles receives each piece's local position and posiciones receives each
                    // piece's world rotation. The two lists are index-aligned with the children
                    // and record the round's starting layout.
                    papeles.Add(reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).GetChild(z).localPosition);
                }
                for (int h = 0; h < hijos; h++)
                {
                    posiciones.Add(reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).GetChild(h).rotation);
                }
            }
            else
            {
                // Variant "2" mirrors the branch above step for step, reading from pantalla4/2
                // instead of pantalla4/1.
                reto1.transform.Find("pantalla4").Find("2").gameObject.SetActive(true);

                int1 = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).gameObject;
                int2 = Instantiate(reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).gameObject);
                int3 = Instantiate(reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).gameObject);

                int2.transform.SetParent(reto1.transform.Find("pantalla4").Find("2").Find("papeles").transform);
                int3.transform.SetParent(reto1.transform.Find("pantalla4").Find("2").Find("papeles").transform);
                int2.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                int2.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                int3.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                int3.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

                int2.SetActive(true);
                int3.SetActive(false); int1.SetActive(false);
                int2.name = indexP.ToString();
                int3.name = indexP.ToString();
                int2.transform.SetAsFirstSibling();

                hijos = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).childCount;
                for (int z = 0; z < hijos; z++)
                {
                    papeles.Add(reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).GetChild(z).localPosition);
                }
                for (int h = 0; h < hijos; h++)
                {
                    posiciones.Add(reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).GetChild(h).rotation);
                }
            }
        }
        else if (boton == btnAceptar1)  //btn aceptar de reto1 pantalla 4
        {
            // Closes the pop panel of variant "1" in pantalla4; no round state changes.
            reto1.transform.Find("pantalla4").Find("1").Find("pop").gameObject.SetActive(false);
        }
        else if (boton == btnAceptar2) //btn aceptar de reto2 pantalla 4
        {
            // Closes the pop panel of variant "2" in pantalla4; no round state changes.
            reto1.transform.Find("pantalla4").Find("2").Find("pop").gameObject.SetActive(false);
        }
        else if (boton == btnAceptar3)  //btn aceptar del resultado de reto1
        {
            // Each check counts as an attempt, so oportunidad is 1 after the first check of a
            // round and 2 after the second. Only the round-building branches reset it to 0.
            oportunidad++;
            // The number of pieces compared depends on the round. In variant "1", round 0 checks
            // children 0 to 4, rounds 1 and 2 check 0 to 6, and round 3 checks 0 to 9.
            if (indexP == 0)
            {
                // Each named piece of the copy found under papeles must sit at the world position
                // of the marker with the same name under posiciones. Unity's Vector3 equality
                // allows only a tiny tolerance, and && stops at the first piece that is out of
                // place.
                if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("0").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("1").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("2").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("3").position
                  && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("4").position)
                {
                    // Solved round: the correcto panel opens, and btnAceptar5 is the branch that
                    // closes it, awards points and builds the next round.
                    audios[1].volume = 0.7f;
                    playSound("Sound_correcto", audios[1]);

                    reto1.transform.Find("pantalla4").Find("1").Find("correcto").gameObject.SetActive(true);
                }
                else if (oportunidad == 2)
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);

                    reto1.transform.Find("pantalla4").Find("1").Find("incorrecto").gameObject.SetActive(true);
                    reto1.transform.Find("pantalla4").Find("1").Find("incorrecto").Find("retro").Find(indexP.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    // First failed attempt: the intento panel opens, and btnAceptar7 swaps in the
                    // spare copy for a second try.
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);

                    reto1.transform.Find("pantalla4").Find("1").Find("intento").gameObject.SetActive(true);
                }
            }
            else if (indexP == 1)
            {
                // Rounds 1 and 2 of variant "1" have seven pieces each, so both compare children 0
                // to 6 against markers 0 to 6.
                if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("0").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("1").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("2").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("3").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("4").position
                  && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("5").position
                  && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("6").position)
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_correcto", audios[1]);

                    reto1.transform.Find("pantalla4").Find("1").Find("correcto").gameObject.SetActive(true);
                }
                else if (oportunidad == 2)
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);
                    reto1.transform.Find("pantalla4").Find("1").Find("incorrecto").gameObject.SetActive(true);
                    reto1.transform.Find("pantalla4").Find("1").Find("incorrecto").Find("retro").Find(indexP.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);

                    reto1.transform.Find("pantalla4").Find("1").Find("intento").gameObject.SetActive(true);
                }
            }
            else if (indexP == 2)
            {
                // Same seven-piece comparison as round 1; only the template under papeles differs.
                if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("0").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("1").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("2").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("3").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("4").position
                  && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("5").position
                  && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("6").position)
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_correcto", audios[1]);

                    reto1.transform.Find("pantalla4").Find("1").Find("correcto").gameObject.SetActive(true);
                }
                else if (oportunidad == 2)
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);
                    reto1.transform.Find("pantalla4").Find("1").Find("incorrecto").gameObject.SetActive(true);
                    reto1.transform.Find("pantalla4").Find("1").Find("incorrecto").Find("retro").Find(indexP.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);

                    reto1.transform.Find("pantalla4").Find("1").Find("intento").gameObject.SetActive(true);
                }
            }
            else if (indexP == 3)
            {
                // Round 3 of variant "1" is the largest, with ten pieces, 0 to 9, compared against
                // ten markers.
                if (reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("0").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("0").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("1").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("1").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("2").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("2").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("3").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("3").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("4").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("4").position
                  && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("5").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("5").position
                  && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("6").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("6").position
                  && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("7").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("7").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("8").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("8").position
                    && reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).Find("9").position == reto1.transform.Find("pantalla4").Find("1").Find("posiciones").Find("9").position)
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_correcto", audios[1]);
                    reto1.transform.Find("pantalla4").Find("1").Find("correcto").gameObject.SetActive(true);
                }
                else if (oportunidad == 2)
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);
                    reto1.transform.Find("pantalla4").Find("1").Find("incorrecto").gameObject.SetActive(true);
                    reto1.transform.Find("pantalla4").Find("1").Find("incorrecto").Find("retro").Find(indexP.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);

                    reto1.transform.Find("pantalla4").Find("1").Find("intento").gameObject.SetActive(true);
                }
            }
        }
        else if (boton == btnAceptar4)  //btn aceptar del resultado de reto2
        {
            // Variant "2" counts attempts the same way but uses different piece counts: round 0
            // has ten pieces, round 1 five, round 2 seven and round 3 ten.
            oportunidad++;
            if (indexP == 0)
            {
                // Ten pieces, 0 to 9, must match in round 0 of this variant.
                if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("0").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("1").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("2").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("3").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("4").position
                  && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("5").position
                  && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("6").position
                  && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("7").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("8").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("9").position)
                {

                    audios[1].volume = 0.7f;
                    playSound("Sound_correcto", audios[1]);

                    reto1.transform.Find("pantalla4").Find("2").Find("correcto").gameObject.SetActive(true);
                }
                else if (oportunidad == 2)
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);
                    reto1.transform.Find("pantalla4").Find("2").Find("incorrecto").gameObject.SetActive(true);
                    reto1.transform.Find("pantalla4").Find("2").Find("incorrecto").Find("retro").Find(indexP.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);

                    reto1.transform.Find("pantalla4").Find("2").Find("intento").gameObject.SetActive(true);
                }
            }
            else if (indexP == 1)
            {
                // Round 1 of variant "2" compares only five pieces, 0 to 4.
                if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("0").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("1").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("2").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("3").position
                  && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("4").position)
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_correcto", audios[1]);

                    reto1.transform.Find("pantalla4").Find("2").Find("correcto").gameObject.SetActive(true);
                }
                else if (oportunidad == 2)
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);
                    reto1.transform.Find("pantalla4").Find("2").Find("incorrecto").gameObject.SetActive(true);
                    reto1.transform.Find("pantalla4").Find("2").Find("incorrecto").Find("retro").Find(indexP.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);

                    reto1.transform.Find("pantalla4").Find("2").Find("intento").gameObject.SetActive(true);
                }
            }
            else if (indexP == 2)
            {
                // Round 2 of variant "2" compares seven pieces, 0 to 6.
                if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("0").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("1").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("2").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("3").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("4").position
                  && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("5").position
                  && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("6").position)
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_correcto", audios[1]);

                    reto1.transform.Find("pantalla4").Find("2").Find("correcto").gameObject.SetActive(true);
                }
                else if (oportunidad == 2)
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);
                    reto1.transform.Find("pantalla4").Find("2").Find("incorrecto").gameObject.SetActive(true);
                    reto1.transform.Find("pantalla4").Find("2").Find("incorrecto").Find("retro").Find(indexP.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);

                    reto1.transform.Find("pantalla4").Find("2").Find("intento").gameObject.SetActive(true);
                }
            }
            else if (indexP == 3)
            {
                // Round 3 of variant "2" compares all ten pieces, 0 to 9.
                if (reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("0").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("0").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("1").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("1").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("2").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("2").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("3").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("3").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("4").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("4").position
                  && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("5").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("5").position
                  && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("6").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("6").position
                  && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("7").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("7").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("8").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("8").position
                    && reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).Find("9").position == reto1.transform.Find("pantalla4").Find("2").Find("posiciones").Find("9").position)
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_correcto", audios[1]);
                    reto1.transform.Find("pantalla4").Find("2").Find("correcto").gameObject.SetActive(true);
                }
                else if (oportunidad == 2)
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);
                    reto1.transform.Find("pantalla4").Find("2").Find("incorrecto").gameObject.SetActive(true);
                    reto1.transform.Find("pantalla4").Find("2").Find("incorrecto").Find("retro").Find(indexP.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    audios[1].volume = 0.7f;
                    playSound("Sound_error", audios[1]);

                    reto1.transform.Find("pantalla4").Find("2").Find("intento").gameObject.SetActive(true);
                }
            }
        }
        else if (boton == btnAceptar5)   //retroalimentacion de reto 1
        {
            // Accept after a solved round in variant "1". This closes correcto, discards both
            // copies and awards 2 platanos before indexP steps forward.
            reto1.transform.Find("pantalla4").Find("1").Find("correcto").gameObject.SetActive(false);
            // Unity's null comparison is also true for an object that was already destroyed, so if
            // btnAceptar7 destroyed int2 in this round the block is skipped. The copy is hidden
            // first because Destroy only takes effect at the end of the frame.
            if (int2 != null)
            {
                int2.SetActive(false);
                Destroy(int2);
            }

            // After a retry, int3 is the copy that was just checked, so it is discarded here as
            // well.
            Destroy(int3);
            // Each solved round adds 2. For example, solving rounds 0 and 2 and failing rounds 1
            // and 3 adds 4 through this branch, because the failure path adds nothing.
            platanos += 2;
            indexP++;
            // indexP runs from 0 to 3, so reaching 4 means the last round was just solved.
            // terminar opens instead of a new round, and no template named 4 is looked up.
            if (indexP == 4)
            {
                reto1.transform.Find("pantalla4").Find("1").Find("terminar").gameObject.SetActive(true);
            }
            else
            {
                // Builds the next round the same way btnAceptar0 does. The differences are that
                // oportunidad is reset and both lists are cleared first, so papeles and posiciones
                // hold only this round's pieces.
                int1 = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).gameObject;
                int2 = Instantiate(reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).gameObject);
                int3 = Instantiate(reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).gameObject);

                int2.transform.SetParent(reto1.transform.Find("pantalla4").Find("1").Find("papeles").transform);
                int2.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                int2.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                int3.transform.SetParent(reto1.transform.Find("pantalla4").Find("1").Find("papeles").transform);
                int3.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                int3.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

                int2.SetActive(true);
                int3.SetActive(false); int1.SetActive(false);
                int2.name = indexP.ToString();
                int3.name = indexP.ToString();
                int2.transform.SetAsFirstSibling();
                oportunidad = 0;



                // The children are read straight from the int2 reference, which stays exact even
                // though several siblings share the round's name.
                hijos = int2.transform.childCount;
                papeles.Clear();
                posiciones.Clear();
                for (int z = 0; z < hijos; z++)
                {
                    papeles.Add(int2.transform.GetChild(z).localPosition);
                }
                for (int h = 0; h < hijos; h++)
                {
                    posiciones.Add(int2.transform.GetChild(h).rotation);
                }
            }
        }
        else if (boton == btnAceptar6) //retroalimentacion de reto 2
        {
            // Variant "2" counterpart of the branch above, with the same 2-point award and the
            // same stop at indexP 4.
            reto1.transform.Find("pantalla4").Find("2").Find("correcto").gameObject.SetActive(false);
            if (int2 != null)
            {
                int2.SetActive(false);
                Destroy(int2);
            }

            Destroy(int3);
            platanos += 2;
            indexP++;
            if (indexP == 4)
            {
                reto1.transform.Find("pantalla4").Find("2").Find("terminar").gameObject.SetActive(true);
            }
            else
            {
                // Builds variant "2"'s next round from the template named after the new indexP,
                // with the same parenting, reset and naming steps.
                int1 = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).gameObject;
                int2 = Instantiate(reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).gameObject);
                int3 = Instantiate(reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).gameObject);

                int2.transform.SetParent(reto1.transform.Find("pantalla4").Find("2").Find("papeles").transform);
                int2.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                int2.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                int3.transform.SetParent(reto1.transform.Find("pantalla4").Find("2").Find("papeles").transform);
                int3.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                int3.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

                int2.SetActive(true);
                int3.SetActive(false);
                int1.SetActive(false);
                int2.name = indexP.ToString();
                int3.name = indexP.ToString();
                int2.transform.SetAsFirstSibling();
                oportunidad = 0;


                hijos = int2.transform.childCount;
                papeles.Clear();
                posiciones.Clear();
                for (int z = 0; z < hijos; z++)
                {
                    papeles.Add(int2.transform.GetChild(z).localPosition);
                }
                for (int h = 0; h < hijos; h++)
                {
                    posiciones.Add(int2.transform.GetChild(h).rotation);
                }
            }
        }
        else if (boton == btnAceptar7)  //regresar de ayuda reto 1
        {
            // Retry after a first failure. The used copy int2 is hidden and destroyed, and the
            // untouched spare int3 is shown at its starting layout.
            reto1.transform.Find("pantalla4").Find("1").Find("intento").gameObject.SetActive(false);
            int2.SetActive(false);
            Destroy(int2);
            // Moving int3 to the first sibling puts it ahead of the template in later name
            // lookups, so the next check reads the spare. No new spare is made, which makes this
            // the round's last fresh layout.
            int3.SetActive(true);
            int3.transform.SetAsFirstSibling();
        }
        else if (boton == btnAceptar8) //regresar de ayuda reto 2
        {
            // Same swap for variant "2". A further failure brings oportunidad to 2 and opens
            // incorrecto instead of intento.
            reto1.transform.Find("pantalla4").Find("2").Find("intento").gameObject.SetActive(false);
            int2.SetActive(false);
            Destroy(int2);
            int3.SetActive(true);
            int3.transform.SetAsFirstSibling();
        }
        else if (boton == btnAceptar9)  //retroalimentación reto 1 incorrecto
        {
            // A second failure in the last round (indexP 3 with oportunidad 2) ends the stage with
            // terminar instead of building a round 4.
            if (indexP == 3 && oportunidad == 2)
            {
                reto1.transform.Find("pantalla4").Find("1").Find("incorrecto").gameObject.SetActive(false);
                reto1.transform.Find("pantalla4").Find("1").Find("terminar").gameObject.SetActive(true);

            }
            else
            {
                // Otherwise the feedback panel and its round child close, the spare is discarded
                // and the next round is built. No platanos are awarded for the failed round.
                reto1.transform.Find("pantalla4").Find("1").Find("incorrecto").gameObject.SetActive(false);
                reto1.transform.Find("pantalla4").Find("1").Find("incorrecto").Find("retro").Find(indexP.ToString()).gameObject.SetActive(false);
                int3.SetActive(false);
                Destroy(int3);
                // indexP is raised before int1 is looked up, so the following round's template is
                // copied. For example, a failure in round 1 builds round 2.
                indexP++;
                int1 = reto1.transform.Find("pantalla4").Find("1").Find("papeles").Find(indexP.ToString()).gameObject;
                // Here the copies come from int1 directly instead of from a second lookup. The
                // parenting, reset and naming steps match the other builders.
                int2 = Instantiate(int1);
                int2.transform.SetParent(reto1.transform.Find("pantalla4").Find("1").Find("papeles").transform);
                int3 = Instantiate(int1);
                int3.transform.SetParent(reto1.transform.Find("pantalla4").Find("1").Find("papeles").transform);
                int2.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                int2.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                int3.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                int3.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

                int2.SetActive(true);
                int3.SetActive(false); int1.SetActive(false);
                int2.name = indexP.ToString();
                int3.name = indexP.ToString();
                int2.transform.SetAsFirstSibling();
                // oportunidad restarts at 0, so the new round again allows one retry before
                // incorrecto.
                oportunidad = 0;
                hijos = int2.transform.childCount;
                papeles.Clear();
                posiciones.Clear();
                for (int z = 0; z < hijos; z++)
                {
                    papeles.Add(int2.transform.GetChild(z).localPosition);
                }
                for (int h = 0; h < hijos; h++)
                {
                    posiciones.Add(int2.transform.GetChild(h).rotation);
                }
            }
        }
        else if (boton == btnAceptar10) //retroalimentación reto 2 incorrecto
        {
            // Variant "2" version of the failure path, which also ends at terminar after round 3.
            if (indexP == 3 && oportunidad == 2)
            {
                reto1.transform.Find("pantalla4").Find("2").Find("incorrecto").gameObject.SetActive(false);
                reto1.transform.Find("pantalla4").Find("2").Find("terminar").gameObject.SetActive(true);

            }
            else
            {

                // Closes variant "2"'s feedback and builds its next round the same way as the
                // variant "1" branch above.
                reto1.transform.Find("pantalla4").Find("2").Find("incorrecto").gameObject.SetActive(false);
                reto1.transform.Find("pantalla4").Find("2").Find("incorrecto").Find("retro").Find(indexP.ToString()).gameObject.SetActive(false);
                int3.SetActive(false);
                Destroy(int3);
                indexP++;
                int1 = reto1.transform.Find("pantalla4").Find("2").Find("papeles").Find(indexP.ToString()).gameObject;
                int2 = Instantiate(int1);
                int2.transform.SetParent(reto1.transform.Find("pantalla4").Find("2").Find("papeles").transform);
                int3 = Instantiate(int1);
                int3.transform.SetParent(reto1.transform.Find("pantalla4").Find("2").Find("papeles").transform);
                int2.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                int2.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                int3.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                int3.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

                int2.SetActive(true);
                int3.SetActive(false);
                int1.SetActive(false);
                int2.name = indexP.ToString();
                int3.name = indexP.ToString();
                int2.transform.SetAsFirstSibling();
                oportunidad = 0;
                hijos = int2.transform.childCount;
                papeles.Clear();
                posiciones.Clear();
                for (int z = 0; z < hijos; z++)
                {
                    papeles.Add(int2.transform.GetChild(z).localPosition);
                }
                for (int h = 0; h < hijos; h++)
                {
                    posiciones.Add(int2.transform.GetChild(h).rotation);
                }
            }
        }
        else if (boton == btnAceptar11)  //lista para reto dos reto 1
        {
            // Leaves pantalla4 for pantalla5 in variant "1". terminar and the variant panel are
            // hidden explicitly so they stay closed if pantalla4 is shown again.
            reto1.transform.Find("pantalla4").gameObject.SetActive(false);
            reto1.transform.Find("pantalla4").Find("1").Find("terminar").gameObject.SetActive(false);
            reto1.transform.Find("pantalla4").Find("1").gameObject.SetActive(false);
            reto1.transform.Find("pantalla5").gameObject.SetActive(true);
            reto1.transform.Find("pantalla5").Find("1").gameObject.SetActive(true);
        }
        else if (boton == btnAceptar12)  //lista para reto dos reto 2
        {
            // Same transition for variant "2". It opens pantalla5/2, so the next screen keeps the
            // variant chosen by rand.
            reto1.transform.Find("pantalla4").gameObject.SetActive(false);
            reto1.transform.Find("pantalla4").Find("2").Find("terminar").gameObject.SetActive(false);
            reto1.transform.Find("pantalla4").Find("2").gameObject.SetActive(false);
            reto1.transform.Find("pantalla5").gameObject.SetActive(true);
            reto1.transform.Find("pantalla5").Find("2").gameObject.SetActive(true);
        }
        else if (boton == btnAceptar13)  //btn aceptar click retro reto 1 correcto
        {
            // Closes the feedback child whose name matches elem, which is set outside this method,
            // then closes the correcto panel and awards 2 platanos.
            reto1.transform.Find("pantalla5").Find("1").Find("correcto").Find("retro").Find(elem.name).gameObject.SetActive(false);
            reto1.transform.Find("pantalla5").Find("1").Find("correcto").gameObject.SetActive(false);
            platanos += 2;
            // Once cont2 equals 4, the winning cue plays and terminar opens. For any other count,
            // only the feedback closes.
            if (cont2 == 4)
            {
                audios[1].volume = 0.7f;
                playSound("winning", audios[1]);
                reto1.transform.Find("pantalla5").Find("1").Find("terminar").gameObject.SetActive(true);
            }
        }
        else if (boton == btnAceptar14) //btn aceptar click retro reto 2 correcto
        {
            // Variant "2" version of the correct-feedback close, with the same 2-point award and
            // the same cont2 check.
            reto1.transform.Find("pantalla5").Find("2").Find("correcto").Find("retro").Find(elem.name).gameObject.SetActive(false);
            reto1.transform.Find("pantalla5").Find("2").Find("correcto").gameObject.SetActive(false);
            platanos += 2;
            if (cont2 == 4)
            {
                audios[1].volume = 0.7f;
                playSound("winning", audios[1]);
                reto1.transform.Find("pantalla5").Find("2").Find("terminar").gameObject.SetActive(true);
            }
        }
        else if (boton == btnAceptar15)  //btnaceptar click retro reto 1 incorrecto
        {
            // Every feedback child under retro is hidden, not only elem's, so no earlier feedback
            // is still active when incorrecto opens again.
            var parent = reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").Find("retro").gameObject;
            foreach (Transform child in parent.transform)
            {
                child.gameObject.SetActive(false);
            }
            reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").gameObject.SetActive(false);
            reto1.transform.Find("pantalla5").Find("1").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(false);
            // Unlike the correct path, no platanos are added here. terminar still opens when cont2
            // equals 4.
            if (cont2 == 4) reto1.transform.Find("pantalla5").Find("1").Find("terminar").gameObject.SetActive(true);

        }
        else if (boton == btnAceptar16)  //btnaceptar click retro reto 2 incorrecto
        {
            // Variant "2" version of the incorrect-feedback close, also hiding every child of its
            // retro panel.
            var parent = reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").Find("retro").gameObject;
            foreach (Transform child in parent.transform)
            {
                child.gameObject.SetActive(false);
            }
            reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").gameObject.SetActive(false);
            reto1.transform.Find("pantalla5").Find("2").Find("incorrecto").Find("retro").Find(elem.name).gameObject.SetActive(false);
            if (cont2 == 4) reto1.transform.Find("pantalla5").Find("2").Find("terminar").gameObject.SetActive(true);
        }
        else if (boton == btnAceptar17) //pasar al reto 2 desde reto 1
        {
            // The total is written to PlayerPrefs under a fixed key before reto1 is turned off, so
            // it can still be read through PlayerPrefs after this challenge closes.
            PlayerPrefs.SetInt("oda2_oda6_platanos", platanos);
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);

            // pantalla5/1 is hidden before reto1 is deactivated, so it stays closed if reto1 is
            // shown again. reto2 then takes over.
            reto1.transform.Find("pantalla5").Find("1").gameObject.SetActive(false);
            reto1.SetActive(false);
            reto2.SetActive(true);
        }
        else if (boton == btnAceptar18)
        {
            // Same hand-off from variant "2". Both branches write the same key, so the stored
            // value is the running total whichever variant was played.
            PlayerPrefs.SetInt("oda2_oda6_platanos", platanos);
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);

            reto1.transform.Find("pantalla5").Find("2").gameObject.SetActive(false);
            reto1.SetActive(false);
            reto2.SetActive(true);
        }
        else if (boton == btnAceptar19) //retroalimentacion error del paquete papeles reto 1
        {
            // Only closes the pop panel of pantalla5 in variant "1"; neither the score nor the
            // round state changes.
            reto1.transform.Find("pantalla5").Find("1").Find("pop").gameObject.SetActive(false);
        }
        else if (boton == btnAceptar20) //retroalimentacion error del paquete papeles reto 2
        {
            // Only closes the pop panel of pantalla5 in variant "2"; neither the score nor the
            // round state changes.
            reto1.transform.Find("pantalla5").Find("2").Find("pop").gameObject.SetActive(false);
        }
        else if (boton == btnAceptar21) //btn aceptar del reto
        {
            // Hides the pop panel under retos, an object separate from reto1, so this branch works
            // whichever variant is active.
            retos.transform.Find("pop").gameObject.SetActive(false);
        }


    }


}
