/*
 * Defines the WCF contract for PosTemplate records: list all of them, list by owner, save a batch,
 * and delete one by Guid.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System;
using BelriMex.POS.WCFClientService.DataObjects;

namespace BelriMex.VideoServer.WCFClientService
{
	/// <summary>
	/// ServiceKnownType lets CustomerNotPresentTemplate instances travel where PosTemplate is
	/// declared.
	/// </summary>
	[ServiceContract(Name = "IPOS")]
	[ServiceKnownType(typeof(CustomerNotPresentTemplate))]
	public interface IPOS
	{
		[OperationContract]
		List<PosTemplate> GetPosTemplates();

		[OperationContract]
		List<PosTemplate> GetPosTemplatesByOwner(string owner);

		[OperationContract]
		void SavePosTemplates(List<PosTemplate> templates);

		[OperationContract]
		void DeletePosTemplate(Guid id);
	}
}
