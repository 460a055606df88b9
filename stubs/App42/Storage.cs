// Stand-in for the App42 SDK's storage service (com.shephertz.app42.paas.sdk.csharp.storage): JSON documents
// per database and collection, kept in App42Backend; results come back as Storage with the documents and their ids.
using System.Collections.Generic;

namespace com.shephertz.app42.paas.sdk.csharp.storage
{
	public class StorageService : App42Service
	{
		internal StorageService(string apiKey, string secretKey) : base(apiKey, secretKey)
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

		public void UpdateDocumentByDocId(string dbName, string collectionName, string docId, string json, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.UpdateDocumentByDocId(dbName, collectionName, docId, json));
		}

		public void FindAllDocuments(string dbName, string collectionName, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.FindAllDocuments(dbName, collectionName));
		}
	}

	public class Storage
	{
		private string dbName;
		private string collectionName;
		private IList<JSONDocument> jsonDocList;

		internal Storage(string dbName, string collectionName, IList<JSONDocument> jsonDocList)
		{
			this.dbName = dbName;
			this.collectionName = collectionName;
			this.jsonDocList = jsonDocList;
		}

		public string GetDbName() { return dbName; }
		public string GetCollectionName() { return collectionName; }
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
