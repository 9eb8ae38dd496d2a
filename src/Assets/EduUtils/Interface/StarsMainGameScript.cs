using System.Collections.Generic;
using EduUtils.Interface.Navigation;
using UnityEngine;

namespace EduUtils.Interface {
	// A game that asks questions and ends in the Outro with the stars that its answers earn.
	public class StarsMainGameScript<T> : MonoBehaviour {
		public bool gameIsDead;

		private class Question {
			public bool answered;
			public bool right;
			public readonly List<T> wrongAnswers = new List<T>();
		}

		private readonly List<Question> questions = new List<Question>();

		private Question Current { get { return questions[questions.Count - 1]; } }

		protected void RegisterQuestion() {
			questions.Add(new Question());
		}

		// A question is answered right when its first answer is good.
		protected void RegisterAnswer(T answer, bool isGood) {
			Question question = Current;
			if (!question.answered) {
				question.answered = true;
				question.right = isGood;
			}
			if (!isGood) {
				question.wrongAnswers.Add(answer);
			}
		}

		protected bool IsUniqueBadAnswer(T answer) {
			return !Current.wrongAnswers.Contains(answer);
		}

		// Ends the game once: its percentage of answered questions answered right goes to the Outro.
		protected void die() {
			if (gameIsDead) {
				return;
			}
			gameIsDead = true;
			int answered = questions.FindAll(q => q.answered).Count;
			int right = questions.FindAll(q => q.right).Count;
			StarsScoreHelper.originalScore = answered == 0 ? 0 : right * 100 / answered;
			Navigator.getInstance().LoadLevel("Outro");
		}
	}
}
