/*
 * Keeps a local cache of trade instructions keyed by instruction number, fed by events from
 * InstructionService. The constructor hooks the instruction notification and audit response
 * events, then starts the instruction calculation service. UpdateInstructions only sends a query;
 * its results arrive later through RspInstruct, which either merges them into the cached entry or
 * adds a new one and raises InstructionNtf. Audit responses change only the status of entries
 * already cached.
 */
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Plugin.Trade
{
	class InstructionMng
	{
		/// <summary>
		/// Raised only when an instruction number is seen for the first time; later updates change
		/// the cached object in place and do not raise it.
		/// </summary>
		public Action<RspInstruct> InstructionNtf;
		/// <summary>
		/// Sorted by instruction number, so GetInstructions returns instructions in key order.
		/// </summary>
		private SortedDictionary<string, RspInstruct> instructionColl;

		public InstructionMng()
		{
			instructionColl = new SortedDictionary<string, RspInstruct>();
			Business.Core.Services.InstructionService.GetInstance().InstructionNotify += RspInstruct;
			Business.Core.Services.InstructionService.GetInstance().RspInstructAudit += RspInstructAudit;
			Business.Core.Services.InstructionCalcService.GetInstance().InitCalc();
		}

		private Prironor.DataModel.Request.ReqQryInstruct reqQryInstruct = new DataModel.Request.ReqQryInstruct();

		public List<RspInstruct> GetInstructions()
		{
			// A new list on each call, but its elements are the cached objects that later
			// notifications keep changing.
			return instructionColl.Values.ToList();
		}

		public void UpdateInstructions()
		{
			Business.Core.Services.InstructionService.GetInstance().QryInstruction(new Prironor.DataModel.Request.ReqQryInstruct());
		}

		protected void RspInstruct(RspInstruct instruction)
		{
			// A blank number cannot serve as a key, so such a notification is dropped.
			if(string.IsNullOrWhiteSpace(instruction.InstructNo))
			{
				return;
			}
			RspInstruct local_instruction;
			if (instructionColl.TryGetValue(instruction.InstructNo, out local_instruction))
			{
				// Fields are copied onto the cached object rather than replacing it, so references
				// callers already hold see the update.
				local_instruction.InstructStatus = instruction.InstructStatus;
				local_instruction.ProdAccount = instruction.ProdAccount;
				local_instruction.CombiNo = instruction.CombiNo;
				local_instruction.FundAccount = instruction.FundAccount;
				local_instruction.ExchangeType = instruction.ExchangeType;
				local_instruction.EntrustCode = instruction.EntrustCode;
				local_instruction.WeaveType = instruction.WeaveType;
				local_instruction.HedgeType = instruction.HedgeType;
				local_instruction.EntrustBs = instruction.EntrustBs;
				local_instruction.Direction = instruction.Direction;
				local_instruction.InstructAmount = instruction.InstructAmount;
				local_instruction.EntrustPrice = instruction.EntrustPrice;
				local_instruction.PriceType = instruction.PriceType;
				local_instruction.PendingAmount = instruction.PendingAmount;
				local_instruction.BusinessAmount = instruction.BusinessAmount;
				local_instruction.BusinessBalance = instruction.BusinessBalance;
				// Average price is balance over amount over contract unit, e.g. balance 10000,
				// amount 10, unit 100 gives 10. A zero amount, no quote or a zero unit leaves the
				// previous average in place.
				if(instruction.BusinessAmount > 0)
				{
					var hqData = Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(instruction.EntrustCode, instruction.ExchangeType);
					if(null != hqData && hqData.ContractUnit != 0)
					{
						local_instruction.BusinessAvePrice = instruction.BusinessBalance / instruction.BusinessAmount / hqData.ContractUnit;
					}
				}
				local_instruction.CancelReason = instruction.CancelReason;
				local_instruction.TimeCondition = instruction.TimeCondition;
				local_instruction.Remark = instruction.Remark;
				local_instruction.CancelReason = instruction.CancelReason;
			}
			else
			{
				if (instruction.BusinessAmount > 0)
				{
					var hqData = Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(instruction.EntrustCode, instruction.ExchangeType);
					if (null != hqData && hqData.ContractUnit != 0)
					{
						instruction.BusinessAvePrice = instruction.BusinessBalance / instruction.BusinessAmount / hqData.ContractUnit;
					}
				}
				// The key is known to be absent here, so Add cannot hit a duplicate.
				instructionColl.Add(instruction.InstructNo, instruction);
				InstructionNtf?.Invoke(instruction);
			}
		}

		protected void RspInstructAudit(RspOperateInstruct rspAudit)
		{
			// A failed audit is only logged; the cache is left unchanged.
			if(rspAudit.ErrorNo != 0)
			{
				NLogger.LogBusiError(string.Format("指令审核失败：{0}, {1}", rspAudit.ErrorNo, rspAudit.ErrorInfo), "");
				return;
			}
			RspInstruct instruction;
			// Audits for instructions not in the cache are ignored.
			if(instructionColl.TryGetValue(rspAudit.InstructNo, out instruction))
			{
				instruction.InstructStatus = rspAudit.InstructStatus;
			}
		}
	}
}
