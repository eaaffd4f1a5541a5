/*
 * Gives data-access subclasses separate reader and writer iBATIS.NET mappers, obtained through
 * ObjectFactory with CreateMapper as the builder, and prefixes statement names with T's namespace.
 */
using System;
using IBatisNet.DataMapper;
using IBatisNet.DataMapper.Configuration;
using PriteNor.Core;

namespace PriteNor.Data
{
    public abstract class MyBatisBase<T>
    {
        public ISqlMapper Reader { get; set; }

        public ISqlMapper Writer { get; set; }

        public MyBatisBase(String readerName, String writerName)
        {
            this.Reader = PriteNor.Core.ObjectFactory<ISqlMapper>.GetObject(readerName, CreateMapper, null);
            this.Writer = PriteNor.Core.ObjectFactory<ISqlMapper>.GetObject(writerName, CreateMapper, null);
        }

        public ISqlMapper CreateMapper(String name, params Object[] args)
        {
            ISqlMapper sqlMapper = null;
            DomSqlMapBuilder builder = new DomSqlMapBuilder();

            sqlMapper = builder.Configure(name);
            // Keeps mapper sessions per web request, or per thread outside a web context, keyed by
            // this mapper's Id.
            sqlMapper.SessionStore = new IBatisNet.DataMapper.SessionStore.HybridWebThreadSessionStore(sqlMapper.Id);

            return sqlMapper;
        }

        protected virtual String GetStatementName(String name)
        {
            // For a T in namespace Shop.Orders and name Insert, this yields Shop.Orders.Insert.
            return String.Format("{0}.{1}", typeof(T).Namespace, name);
        }
    }
}
