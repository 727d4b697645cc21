/*
 * Maps a row of the clientes table for Dapper.Contrib, with id as the generated [Key]. The two
 * [Computed] properties are derived in code from dtnascimento and the server's local date, and
 * Dapper.Contrib leaves them out of inserts and updates.
 */
using System;
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("clientes")]
    public class Cliente
    {
        [Key]
        public long id { get; set; }
        public long idempresas { get; set; }
        public string nome { get; set; }
        public string sobrenome { get; set; }
        public string sexo { get; set; }
        public string cpf { get; set; }
        public DateTime dtnascimento { get; set; }
        public string estadocivil { get; set; }
        public string email { get; set; }
        public string celular { get; set; }
        public string endereco { get; set; }
        public string numero { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string estado { get; set; }
        public string cep { get; set; }

        // Idade em anos completos, a partir da data de nascimento.
        [Computed]
        public int idade
        {
            get
            {
                int anos = DateTime.Today.Year - dtnascimento.Year;
                // Subtracting years alone overcounts while this year's birthday is still ahead.
                // For someone born 30 calendar years back whose birthday comes next month, anos is
                // 30, and today moved back 30 years falls before the birth date, so 29 is
                // returned. An unset dtnascimento, year 1, gives an age close to the current year
                // number.
                return dtnascimento.Date > DateTime.Today.AddYears(-anos) ? anos - 1 : anos;
            }
        }

        // Verdadeiro quando o aniversário é hoje.
        [Computed]
        public bool aniversariante => dtnascimento.Month == DateTime.Today.Month && dtnascimento.Day == DateTime.Today.Day;
    }
}
