using UnityEngine;
using System.Collections.Generic;

public class Multilenguaje : Singletone<Multilenguaje> {

	public int idioma;
	public GameObject UI_idioma;
	List<Palabra> diccionario;


	public class Palabra{

		public int id;
		public List<string> idiomas;

		public Palabra(int _id, List<string> _idiomas){
			this.id = _id;
			this.idiomas = _idiomas;
		}
	}
	
	// Use this for initialization
	void Awake () {
		init();
	}

	void Start(){
		init();
		if(PlayerPrefs.GetString("FIRST_RUN") == "no"){
			UI_idioma.SetActive(true);
			Application.LoadLevel("Start");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Reloads the saved language (default 0) and rebuilds the dictionary from the Diccionario
	/// resource; each non-empty line is id|text|text..., one text per language.
	/// </summary>
	void init(){

		idioma = PlayerPrefs.GetInt("key_idioma",0);

		diccionario = new List<Palabra>();

		TextAsset textFile = (TextAsset)Resources.Load("Diccionario");
		string txt = textFile.ToString();
		string[] lines = txt.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);


		foreach (string line in lines){
			string[] words = line.Split('|');
			List<string> t = new List<string>();
			for(int i = 1; i < words.Length; i +=1){
				t.Add(words[i]);
			}

			diccionario.Add(new Palabra(System.Convert.ToInt32(words[0]), t));
		}
	}

	/// <summary>
	/// Indexes by list position, not Palabra.id, so file lines must be ordered by id starting at 0.
	/// </summary>
	public string getTraduccion(int _id){

		return diccionario[_id].idiomas[idioma];
	}

	void imprimir_diccionario(){
		foreach(Palabra p in diccionario){
			print(p.id+" -> "+ p.idiomas[0] + " - "+p.idiomas[1]);
		}
	}
}
