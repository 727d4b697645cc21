// Stand-in for Dapper.Contrib (Dapper.Contrib.Extensions), which no registry here serves: the
// Get, GetAll, Insert, Update and Delete calls the controllers make, and the attributes the models
// use. The SQL is built from the model's stored properties and run through Dapper.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Dapper.Contrib.Extensions
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string tableName) { Name = tableName; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute { }

    // Marks a property that is not a column of the table.
    [AttributeUsage(AttributeTargets.Property)]
    public class WriteAttribute : Attribute
    {
        public WriteAttribute(bool write) { Write = write; }
        public bool Write { get; }
    }

    // Marks a property computed in code, never written to the table.
    [AttributeUsage(AttributeTargets.Property)]
    public class ComputedAttribute : Attribute { }

    public static class SqlMapperExtensions
    {
        /// <summary>
        /// A class without [Table] maps to its own type name in this stub, whereas Dapper.Contrib
        /// uses the pluralized name by appending s.
        /// </summary>
        private static string Tabela(Type tipo) => tipo.GetCustomAttribute<TableAttribute>()?.Name ?? tipo.Name;

        /// <summary>
        /// The id fallback here matches only the exact lowercase name, whereas Dapper.Contrib
        /// ignores case. With no key at all this returns null and callers fail with a null
        /// reference, where Dapper.Contrib throws a DataException.
        /// </summary>
        private static PropertyInfo Chave(Type tipo) =>
            tipo.GetProperties().FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute))) ?? tipo.GetProperty("id");

        private static IEnumerable<PropertyInfo> Colunas(Type tipo) =>
            tipo.GetProperties().Where(p => p.CanWrite && !p.IsDefined(typeof(ComputedAttribute))
                && p.GetCustomAttribute<WriteAttribute>()?.Write != false && p.Name != Chave(tipo).Name);

        public static T Get<T>(this IDbConnection connection, object id) where T : class =>
            connection.QueryFirstOrDefault<T>($"select * from {Tabela(typeof(T))} where {Chave(typeof(T)).Name} = @id", new { id });

        public static Task<T> GetAsync<T>(this IDbConnection connection, object id) where T : class =>
            connection.QueryFirstOrDefaultAsync<T>($"select * from {Tabela(typeof(T))} where {Chave(typeof(T)).Name} = @id", new { id });

        public static IEnumerable<T> GetAll<T>(this IDbConnection connection) where T : class =>
            connection.Query<T>($"select * from {Tabela(typeof(T))}");

        public static Task<IEnumerable<T>> GetAllAsync<T>(this IDbConnection connection) where T : class =>
            connection.QueryAsync<T>($"select * from {Tabela(typeof(T))}");

        public static long Insert<T>(this IDbConnection connection, T entityToInsert) where T : class =>
            InsertAsync(connection, entityToInsert).GetAwaiter().GetResult();

        // Inserts the stored properties, sets the key property to the new id and returns it.
        public static async Task<long> InsertAsync<T>(this IDbConnection connection, T entityToInsert) where T : class
        {
            Type tipo = entityToInsert.GetType();
            var colunas = Colunas(tipo).ToList();
            // The new id is always read with MySQL's last_insert_id(), whatever the connection is,
            // whereas Dapper.Contrib picks its SQL adapter from the connection type.
            long id = await connection.ExecuteScalarAsync<long>(
                $"insert into {Tabela(tipo)} ({string.Join(", ", colunas.Select(c => c.Name))}) values ({string.Join(", ", colunas.Select(c => "@" + c.Name))}); select last_insert_id();",
                entityToInsert);
            PropertyInfo chave = Chave(tipo);
            chave.SetValue(entityToInsert, Convert.ChangeType(id, Nullable.GetUnderlyingType(chave.PropertyType) ?? chave.PropertyType));
            return id;
        }

        public static bool Update<T>(this IDbConnection connection, T entityToUpdate) where T : class =>
            UpdateAsync(connection, entityToUpdate).GetAwaiter().GetResult();

        public static async Task<bool> UpdateAsync<T>(this IDbConnection connection, T entityToUpdate) where T : class
        {
            Type tipo = entityToUpdate.GetType();
            string chave = Chave(tipo).Name;
            return await connection.ExecuteAsync(
                $"update {Tabela(tipo)} set {string.Join(", ", Colunas(tipo).Select(c => c.Name + " = @" + c.Name))} where {chave} = @{chave}",
                entityToUpdate) > 0;
        }

        public static bool Delete<T>(this IDbConnection connection, T entityToDelete) where T : class =>
            DeleteAsync(connection, entityToDelete).GetAwaiter().GetResult();

        public static async Task<bool> DeleteAsync<T>(this IDbConnection connection, T entityToDelete) where T : class
        {
            if (entityToDelete == null) throw new ArgumentNullException(nameof(entityToDelete));
            Type tipo = entityToDelete.GetType();
            string chave = Chave(tipo).Name;
            return await connection.ExecuteAsync($"delete from {Tabela(tipo)} where {chave} = @{chave}", entityToDelete) > 0;
        }
    }
}
