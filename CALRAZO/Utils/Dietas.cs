/*
 * Turns a daily calorie total into per-meal macronutrient targets for one of several named diet
 * splits. Macros picks the split by its exact name. Each split method takes fixed shares of the
 * calories for protein, carbohydrate and fat, converts them to grams at 4, 4 and 9 kcal per gram,
 * divides by the meal count and rounds to whole numbers. The result carries the diet name, the
 * meal count and the calories per meal.
 */
using CALRAZO.Models;
using CALRAZO.Models.DTO;
using System;

namespace CALRAZO.Utils
{
    public class Dietas
    {
        /// <summary>
        /// Shares, in protein/carbohydrate/fat order, are 40/40/20. Example with Get 2000 and 4
        /// meals: protein 2000*0.4/4 = 200 g, which is 50 g per meal; fat 2000*0.2/9 = 44.44 g,
        /// which is 11.11 per meal and rounds to 11; kacls is 500.
        /// </summary>
        DietaDTO D404020(decimal Get, long qtdRefeicoes)
        {
            var proteina = Get * 0.4m / 4;
            var carboidrato = Get * 0.4m / 4;
            var gordura = Get * 0.2m / 9;
            DietaDTO d = new DietaDTO();
                d.dieta = "D404020";
                d.refeicoes = qtdRefeicoes;
                // Decimal division throws DivideByZeroException when qtdRefeicoes is 0. Math.Round
                // on decimal rounds halves to the nearest even number, so 12.5 becomes 12.
                d.carboidrato = Math.Round((carboidrato / qtdRefeicoes), 0);
                d.proteina = Math.Round((proteina / qtdRefeicoes), 0);
                d.gordura = Math.Round((gordura / qtdRefeicoes),0);
                // kacls is the day's calories split evenly per meal, not rebuilt from the rounded
                // grams, so the grams times 4, 4 and 9 may not add back to it exactly.
                d.kacls = Math.Round((Get / qtdRefeicoes),0);
            return d;
        }

        /// <summary>
        /// Shares are 20/10/70, with the same steps as D404020 but carbohydrate at a tenth of the
        /// calories and fat at seven tenths.
        /// </summary>
        DietaDTO DCetogenica(decimal Get, long qtdRefeicoes)
        {
            var proteina = Get * 0.2m / 4;
            var carboidrato = Get * 0.1m / 4;
            var gordura = Get * 0.7m / 9;
            DietaDTO d = new DietaDTO();
                d.dieta = "DCetogenica";
                d.refeicoes = qtdRefeicoes;
                d.carboidrato = Math.Round((carboidrato / qtdRefeicoes), 0);
                d.proteina = Math.Round((proteina / qtdRefeicoes), 0);
                d.gordura = Math.Round((gordura / qtdRefeicoes),0);
                d.kacls = Math.Round((Get / qtdRefeicoes),0);
            return d;
        }

        /// <summary>
        /// Each share is 0.3333, so the three add up to 0.9999 of the calories rather than all of
        /// them.
        /// </summary>
        DietaDTO D33(decimal Get, long qtdRefeicoes)
        {
            var proteina = Get * 0.3333m / 4;
            var carboidrato = Get * 0.3333m / 4;
            var gordura = Get * 0.3333m / 9;
            DietaDTO d = new DietaDTO();
                d.dieta = "D33";
                d.refeicoes = qtdRefeicoes;
                d.carboidrato = Math.Round((carboidrato / qtdRefeicoes), 0);
                d.proteina = Math.Round((proteina / qtdRefeicoes), 0);
                d.gordura = Math.Round((gordura / qtdRefeicoes),0);
                d.kacls = Math.Round((Get / qtdRefeicoes),0);
            return d;
        }

        /// <summary>
        /// Shares are 30/40/30.
        /// </summary>
        DietaDTO DHipocalorica(decimal Get, long qtdRefeicoes)
        {
            var proteina = Get * 0.3m / 4;
            var carboidrato = Get * 0.4m / 4;
            var gordura = Get * 0.3m / 9;
            DietaDTO d = new DietaDTO();
                d.dieta = "DHipocalorica";
                d.refeicoes = qtdRefeicoes;
                d.carboidrato = Math.Round((carboidrato / qtdRefeicoes), 0);
                d.proteina = Math.Round((proteina / qtdRefeicoes), 0);
                d.gordura = Math.Round((gordura / qtdRefeicoes),0);
                d.kacls = Math.Round((Get / qtdRefeicoes),0);
            return d;
        }

        /// <summary>
        /// Shares are 25/10/65.
        /// </summary>
        DietaDTO DKeto(decimal Get, long qtdRefeicoes)
        {
            var proteina = Get * 0.25m / 4;
            var carboidrato = Get * 0.1m / 4;
            var gordura = Get * 0.65m / 9;
            DietaDTO d = new DietaDTO();
                d.dieta = "DKeto";
                d.refeicoes = qtdRefeicoes;
                d.carboidrato = Math.Round((carboidrato / qtdRefeicoes), 0);
                d.proteina = Math.Round((proteina / qtdRefeicoes), 0);
                d.gordura = Math.Round((gordura / qtdRefeicoes),0);
                d.kacls = Math.Round((Get / qtdRefeicoes),0);
            return d;
        }

        /// <summary>
        /// Shares are 18/50/32. With Get 2000 and 5 meals: carbohydrate 2000*0.5/4 = 250 g, which
        /// is 50 per meal; fat 2000*0.32/9 = 71.11 g, which is 14.22 per meal and rounds to 14.
        /// </summary>
        DietaDTO DNormoCalorica(decimal Get, long qtdRefeicoes)
        {
            var proteina = Get * 0.18m / 4;
            var carboidrato = Get * 0.5m / 4;
            var gordura = Get * 0.32m / 9; 
            DietaDTO d = new DietaDTO();
                d.dieta = "DNormoCalorica";
                d.refeicoes = qtdRefeicoes;
                d.carboidrato = Math.Round((carboidrato / qtdRefeicoes), 0);
                d.proteina = Math.Round((proteina / qtdRefeicoes), 0);
                d.gordura = Math.Round((gordura / qtdRefeicoes),0);
                d.kacls = Math.Round((Get / qtdRefeicoes),0);
             return d;
        }

        /// <summary>
        /// Shares are 20/60/20.
        /// </summary>
        DietaDTO DHightCarbHightProtein(decimal Get, long qtdRefeicoes)
        {
            var proteina = Get * 0.2m / 4;
            var carboidrato = Get * 0.6m / 4;
            var gordura = Get * 0.2m / 9; 
            DietaDTO d = new DietaDTO();
                d.dieta = "DHightCarbHightProtein";
                d.refeicoes = qtdRefeicoes;
                d.carboidrato = Math.Round((carboidrato / qtdRefeicoes), 0);
                d.proteina = Math.Round((proteina / qtdRefeicoes), 0);
                d.gordura = Math.Round((gordura / qtdRefeicoes),0);
                d.kacls = Math.Round((Get / qtdRefeicoes),0);
             return d;
        }

        /// <summary>
        /// Shares are 40/30/30.
        /// </summary>
        DietaDTO DLowCarb(decimal Get, long qtdRefeicoes)
        {
            var proteina = Get * 0.4m / 4;
            var carboidrato = Get * 0.3m / 4;
            var gordura = Get * 0.3m / 9; 
            DietaDTO d = new DietaDTO();
                d.dieta = "DLowCarb";
                d.refeicoes = qtdRefeicoes;
                d.carboidrato = Math.Round((carboidrato / qtdRefeicoes), 0);
                d.proteina = Math.Round((proteina / qtdRefeicoes), 0);
                d.gordura = Math.Round((gordura / qtdRefeicoes),0);
                d.kacls = Math.Round((Get / qtdRefeicoes),0);
             return d;
        }

        /// <summary>
        /// The comparison is exact and case-sensitive; any other name, including null, returns
        /// null, so callers must check for null before reading the result.
        /// </summary>
        public DietaDTO Macros(string tipoDieta, decimal Get, long qtdRefeicoes)
        {
            if(tipoDieta == "D404020")return D404020(Get, qtdRefeicoes);
            else if(tipoDieta == "D33")return D33(Get, qtdRefeicoes);
            else if(tipoDieta == "DHipocalorica")return DHipocalorica(Get, qtdRefeicoes);
            else if(tipoDieta == "DKeto")return DKeto(Get, qtdRefeicoes);
            else if(tipoDieta == "DNormoCalorica")return DNormoCalorica(Get, qtdRefeicoes);
            else if(tipoDieta == "DHightCarbHightProtein")return DHightCarbHightProtein(Get, qtdRefeicoes);
            else if(tipoDieta == "DLowCarb")return DLowCarb(Get, qtdRefeicoes);
            else if(tipoDieta == "DCetogenica")return DCetogenica(Get, qtdRefeicoes);
            else return null;
            
        }

    }

}
