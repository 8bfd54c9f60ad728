/*
 * Pairs a drawn question with the index of the button the player picked, and checks that pick
 * against the question's correct index.
 */
using UnityEngine;

public class Oda1_1RespuestaRetoFinal{

	private Oda1_1PreguntaRetoFinal _question;
	private int _answer;

	public Oda1_1RespuestaRetoFinal(Oda1_1PreguntaRetoFinal question, int answer){
		_question = question;
		_answer = answer;
	}

	/// <summary>
	/// Compares plain indices, so the -1 used for "not answered yet" never equals any correct index
	/// set in the quiz (0 to 2).
	/// </summary>
	public bool ReviewQuestion(){
		if (_answer == _question.GetRespuestaCorrecta ()) {
			return true;
		} else {
			return false;
		}
	}

	/*----- GETTER -----*/ 
	public Oda1_1PreguntaRetoFinal GetQuestion(){
		return _question;
	}

	public int GetAnswer(){
		return _answer;
	}

	/*----- SETTER -----*/
	public void SetAnswer(int answer){
		_answer = answer;
	}

}
