/*
 * Serializable record of one category: its name, questions, id and board number.
 */
using System.Collections.Generic;

[System.Serializable]
public struct Categorie
{
    public string categorieName;
    public List<Question> questions;
    public int id;
    public int boardNumber;
}
