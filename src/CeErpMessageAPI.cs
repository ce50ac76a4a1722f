/*
 * Maps Ce_ErpMessageAPI rows that hold a message content tied to a tid, a ctid and a userId, along
 * with the isVisit and getToApi flags and a nullable creationtime. It declares no query methods,
 * and a new row starts with empty strings, userId zero and both flags false.
 */
using System;
using Castle.ActiveRecord;
using NHibernate.Criterion;



namespace BizCom
{
    [ActiveRecord("Ce_ErpMessageAPI")]
    public class CeErpMessageAPI : ComBase<CeErpMessageAPI>
    {

          [PrimaryKey()]
        public  int ID { get; set; }
        
        private string _tid = "";
		[Property]
		public string tid
		{
			get{ return _tid; }
			set{ _tid = value; }
		}
        
        private string _ctid = "";
		[Property]
		public string ctid
		{
			get{ return _ctid; }
			set{ _ctid = value; }
		}
        
        private int _userId = 0;
		[Property]
		public int userId
		{
			get{ return _userId; }
			set{ _userId = value; }
		}
        
        private bool _isVisit = false;
		[Property]
		public bool isVisit
		{
			get{ return _isVisit; }
			set{ _isVisit = value; }
		}
        
        private bool _getToApi = false;
		[Property]
		public bool getToApi
		{
			get{ return _getToApi; }
			set{ _getToApi = value; }
		}
        
        /// <summary>
        /// creationtime is not filled in here and stays null until a caller sets it.
        /// </summary>
        private DateTime? _creationtime ;
		[Property]
		public DateTime? creationtime
		{
			get{ return _creationtime; }
			set{ _creationtime = value; }
		}
        
        private string _content = "";
		[Property]
		public string content
		{
			get{ return _content; }
			set{ _content = value; }
		}
    }
}
