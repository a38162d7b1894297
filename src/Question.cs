using System;
using System.Collections.Generic;

using Nolics.ORMapper.Base;

namespace Telerik.Polls.Data
{
	[NObject(TableName="sf_Polls_QuestionData")]
	[DataSource()]
	public partial class Question:
		IOdbEventDelete, IOdbEventEdit, IOdbEventCreate, IOdbEventVerify, IQuestionItem
	{
		/// <summary>Forces all cached questions' votes to zero</summary>
		public void ResetVotes() {
			Transaction tran = ((IOdbClass)this).CurrentTransaction;
			// Each answer joins this question's transaction before VoteCount is changed, so the
			// reset is saved with the question.
			foreach (Answer ans in this.Answers) {
				tran.Join(ans);
				ans.VoteCount = 0;
			}
		}

		/// <summary>Forces all cached questions' votes to zero</summary>
		///	<param name="commit">true if answers are to be updated, too</param>
		public void ResetVotes(bool commit) {
			Transaction tran = ((IOdbClass)this).CurrentTransaction;
			if (tran == null) {
				throw new ArgumentNullException("tran");
			}
			if (commit) {
				foreach (Answer ans in this.Answers) {
					// An answer already in a transaction keeps it; only answers in none are joined
					// here.
					if (((IOdbClass)ans).CurrentTransaction == null) {
						tran.Join(ans);
					}
					ans.VoteCount = 0;
				}
			} else {
				ResetVotes();
			}
		}

		public void DeleteObject() {
			Transaction tran = ((IOdbClass)this).CurrentTransaction;
			// Answers refreshes from the data source before counting, while the copy reads the
			// cached relation; iterating a copy keeps the loop apart from changes the deletes
			// make.
			if (this.Answers.Count > 0)	{
				List<Answer> toRemove = new List<Answer>(this.Answers_static);
				foreach (Answer ans in toRemove) {
					tran.Join(ans);
					ans.Delete();
				}
			}
		}
		public void EditObject() { }

		/// <summary>The event occurs when a QuestionData object is commited into the
		/// data source. You could perform some additional actions when editing object here.</summary>
		/// <param name="transaction">the transaction object</param>
		public void EditingObject(Transaction transaction) {
			// Every answer joins the committing transaction so answer edits are saved with the
			// question. Each read of Answers.Count runs the refresh again.
			for (int i = 0; i < Answers.Count; i++) {
				transaction.Join(Answers_static[i]);
			}
		}
		/// <summary>The event occurs when a QuestionData object is created in the data
		/// source. You could perform some additional actions when creating object here.</summary>
		/// <param name="provider">the data provider</param>
		public void CreateObject(OdbDataProvider provider) { }
		/// <summary>The event occurs before a QuestionData object is committed to the
		/// data source. You could perform some additional actions and even prevent
		/// saving object here.</summary>
		public void VerifyObject() {
			// Refreshed first so the check sees current answers. Only null or empty Text is
			// removed; whitespace-only answers stay.
			Answers_static.Refresh();
			foreach (Answer answer in Answers_static) {
				if (string.IsNullOrEmpty(answer.Text)) {
					answer.Delete();
				}
			}
		}

		#region IQuestionItem Members

		System.Collections.IList IQuestionItem.Answers
		{
			get { return this.Answers; }
		}

		IPollItem IQuestionItem.Poll
		{
			get { return this.Poll; }
		}

		#endregion
	}
}
