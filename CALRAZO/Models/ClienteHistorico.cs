/*
 * Maps one clienteshistoricos row: a dated record of decimal and text values for one client, all
 * stored exactly as given, since nothing here calculates imc, bf or the other figures. iddietas
 * and idtreinos are nullable, so a record may point to no Dieta or Treino. The cliente, dieta and
 * treino objects are Write(false), so Dapper.Contrib skips them on insert and update, and the
 * links persist only through the id columns.
 */
using System;
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("clienteshistoricos")]
    public class ClienteHistorico
    {
        [Key]
        public long id { get; set; }
        public long idclientes { get; set; }
        public DateTime dthistorico { get; set; }
        public long? iddietas { get; set; }
        public long? idtreinos { get; set; }
        public string biotipo { get; set; }
        public decimal peso { get; set; }
        public decimal altura { get; set; }
        public decimal pescoco { get; set; }
        public decimal cintura { get; set; }
        public decimal quadril { get; set; }
        public decimal bf { get; set; }
        public decimal busto { get; set; }
        public decimal abdomemsuperior { get; set; }
        public decimal abdomeminferior { get; set; }
        public decimal culote { get; set; }
        public decimal bracodireito { get; set; }
        public decimal bracoesquerdo { get; set; }
        public decimal coxadireita { get; set; }
        public decimal coxaesquerda { get; set; }
        public decimal panturrilhadireita { get; set; }
        public decimal panturrilhaesquerda { get; set; }
        public decimal txmetabolicabasal { get; set; }
        public decimal txmetabolicabasalc { get; set; }
        public decimal txmetabolicaexcedente { get; set; }
        /// <summary>
        /// get is only a contextual keyword in C#, so it is legal as a property name and maps to a
        /// column named get.
        /// </summary>
        public decimal get { get; set; }
        public decimal imc { get; set; }
        public decimal qtdproteinadiaria { get; set; }
        public decimal qtdaguadiaria { get; set; }
        public string motivotratamento { get; set; }
        public string alergias { get; set; }
        public string medicamentosuso { get; set; }
        public string cremesuso { get; set; }
        public string observacao { get; set; }
        [Write(false)]
        public Cliente cliente { get; set; }
        [Write(false)]
        public Dieta dieta { get; set; }
        [Write(false)]
        public Treino treino { get; set; }
    }
}
