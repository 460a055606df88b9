// Stand-in for the App42 SDK's storage service (com.shephertz.app42.paas.sdk.csharp.storage): JSON documents
// per database and collection, kept in App42Backend; results come back as Storage with the documents and their ids.
using System.Collections.Generic;

namespace com.shephertz.app42.paas.sdk.csharp.storage
{
	public class StorageService : App42Service
	{
		internal StorageService(string apiKey) : base(apiKey)
		{
		}

		public void InsertJSONDocument(string dbName, string collectionName, string json, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.InsertDocument(dbName, collectionName, json));
		}

		/// <summary>No matching document: App42NotFoundException (404, 2601).</summary>
		public void FindDocumentByKeyValue(string dbName, string collectionName, string key, string value, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.FindDocumentByKeyValue(dbName, collectionName, key, value));
		}

		public void SaveOrUpdateDocumentByKeyValue(string dbName, string collectionName, string key, string value, string json, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.SaveOrUpdateDocumentByKeyValue(dbName, collectionName, key, value, json));
		}
	}

	public class Storage
	{
		private IList<JSONDocument> jsonDocList;

		internal Storage(IList<JSONDocument> jsonDocList)
		{
			this.jsonDocList = jsonDocList;
		}

		public IList<JSONDocument> GetJsonDocList() { return jsonDocList; }

		public class JSONDocument
		{
			private string docId;
			private string jsonDoc;

			internal JSONDocument(string docId, string jsonDoc)
			{
				this.docId = docId;
				this.jsonDoc = jsonDoc;
			}

			public string GetDocId() { return docId; }
			public string GetJsonDoc() { return jsonDoc; }
		}
	}
}
