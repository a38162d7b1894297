/*
 * A designer toolbox entry whose ActualType reports GetAllQuestions as the query type it stands
 * for.
 */
using System;
using Nolics.ORMapper.Base.Designer;
using System.ComponentModel;

namespace Telerik.Polls.Data {
	// toolbox item: GetAllQuestions_TB
	[ToolboxItem(typeof(QueryToolBoxItem))]
	public class GetAllQuestions_TB:Query {
		public override System.Type ActualType() {
			return typeof(GetAllQuestions);
		}
	}

}
