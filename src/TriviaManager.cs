/*
 * Runs a multiple-choice trivia panel. It loads question XML through WWW, parses it into shared
 * static lists, then shows random questions on three answer labels with matching glow textures.
 * The caller starts a load with StartLoadFromWeb or RetryLoadFromWeb, polls GetProgress and
 * IsDone, and calls Parse once the download finishes. StartTrivia then finds the labels and glows
 * by child name, hooks their mouse events and shows the first question. A click colours the picked
 * and correct answers, plays a sound and schedules SetNextQuestion, while hotspotsEnabled blocks
 * further picks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Xml;

public class TriviaManager : MonoBehaviour
{
	public Color defaultColor;
	public Color overColor;
	public Color correctColor;
	public Color incorrectColor;
	
	public Color defaultColorGlow;
	public Color overColorGlow;
	public Color correctColorGlow;
	public Color incorrectColorGlow;
	
	public AudioClip mouseOver;
	public AudioClip triviaRight;
	public AudioClip triviaWrong;
	
	/// <summary>
	/// Seconds from an answer click to the next question, passed to Invoke.
	/// </summary>
	public float durationBetweenQuestions = 2.0f;
		
	/// <summary>
	/// Stays false from an answer click until SetNextQuestion runs, so hover colours and further
	/// clicks are ignored while the result is shown.
	/// </summary>
	private bool hotspotsEnabled = false;
	
	/// <summary>
	/// Parallel lists indexed by question number: question text, its choices and its correct answer
	/// string. They are static, so every instance shares them, and each Awake replaces them with
	/// empty lists.
	/// </summary>
	private static List<string> _questions;
	private static List<List<string>> _answers;
	private static List<string> _correctAnswers;
	
	/// <summary>
	/// Current download; null until StartLoadFromWeb runs.
	/// </summary>
	private WWW _strWWW;
	
	private GuiLabel _currentQuestion;
	/// <summary>
	/// Indices 0, 1 and 2 hold the AnswerA/B/C labels and, in _currentGlows, the GlowA/B/C
	/// textures.
	/// </summary>
	private GuiLabel[] _currentAnswers;
	private GuiTexture[] _currentGlows;
	
	/// <summary>
	/// Stored so RetryLoadFromWeb can rebuild the same request.
	/// </summary>
	private string _configFile;
	
	private void Awake()
	{
		// Both arrays have three slots, one for each named answer child.
		_currentAnswers = new GuiLabel[3];
		_currentGlows = new GuiTexture[3];
		_questions = new List<string>();
		_answers = new List<List<string>>();
		_correctAnswers = new List<string>();
	}
	
	public void StartTrivia()
	{
		// Activates the panel and its children first, because GetComponentsInChildren skips
		// inactive ones by default.
		gameObject.SetActiveRecursively(true);
		
		// Children are matched by name. A missing Question or Answer child leaves its slot null,
		// and SetNextQuestion reads every slot.
		foreach(GuiLabel l in GetComponentsInChildren(typeof(GuiLabel)))
		{
			if(l.name == "Question")
			{
				_currentQuestion = l;
			}
			else if(l.name == "AnswerA")
			{
				_currentAnswers[0] = l;
				// Handlers are added with +=, so each further StartTrivia call subscribes them
				// again.
				_currentAnswers[0].MouseEvent += FirstAnswerButtonHandle;
				
				
				_currentAnswers[0].color = defaultColor;
				_currentAnswers[0].MouseEnabled = true;
			}
			else if(l.name == "AnswerB")
			{
				_currentAnswers[1] = l;
				_currentAnswers[1].MouseEvent += SecondAnswerButtonHandle;
				
				
				_currentAnswers[1].color = defaultColor;
				_currentAnswers[1].MouseEnabled = true;
			}
			else if(l.name == "AnswerC")
			{
				_currentAnswers[2] = l;
				_currentAnswers[2].MouseEvent += ThirdAnswerButtonHandle;
				
				
				_currentAnswers[2].color = defaultColor;
				_currentAnswers[2].MouseEnabled = true;
			}	
		}
		
		foreach(GuiTexture g in GetComponentsInChildren(typeof(GuiTexture)))
		{
			if(g.name == "GlowA")
			{
				_currentGlows[0] = g;
				_currentGlows[0].color = defaultColorGlow;
			}
			else if(g.name == "GlowB")
			{
				_currentGlows[1] = g;
				_currentGlows[1].color = defaultColorGlow;
			}
			else if(g.name == "GlowC")
			{
				_currentGlows[2] = g;
				_currentGlows[2].color = defaultColorGlow;
			}
		}
		
		hotspotsEnabled = true;
		
		SetNextQuestion();
	}
		
	/// <summary>
	/// Returns false if the downloaded bytes cannot be read or parsed. Each question element carries its
	/// text and correct answer as attributes and contains answer elements whose attribute values
	/// are the choices.
	/// </summary>
	public bool Parse()
	{
		MemoryStream stream = null;

		try 
		{
			// Any exception while reading the downloaded bytes is logged and makes Parse return
			// false.
			stream = new MemoryStream(_strWWW.bytes);
		} 
		catch (Exception e) 
		{
			Debug.Log(string.Format("Error trying to get _strWWW.bytes for the trivia. ({0})",
				e.Message));
			return false;
		}
		
		XmlTextReader triviaXml = new XmlTextReader(stream);
		triviaXml.XmlResolver = null;
		
		// Collects the choices of the question being read; it is replaced at each question start
		// tag and stored at its end tag.
		List<string> answers = new List<string>();
		try
		{
		
		while (triviaXml.Read()) 
		{
			string nodeName = triviaXml.Name;	
			XmlNodeType nType = triviaXml.NodeType;
			switch(nType)
			{
			case XmlNodeType.Element:
				switch(string.IsInterned(nodeName))
				{
				// For example, <question t="2+2?" c="4"><answer a="3" b="4"/></question> adds
				// "2+2?" to _questions, "4" to _correctAnswers and ["3","4"] to _answers.
				case "question":
					if (triviaXml.HasAttributes) 
					{
						// Attribute 0 is taken as the question text and attribute 1 as the correct
						// answer, so their order in the XML matters.
						triviaXml.MoveToAttribute(0);
						_questions.Add(triviaXml.Value);
						triviaXml.MoveToAttribute(1);
						_correctAnswers.Add(triviaXml.Value);
					}
					// A new list for each question keeps its choices apart from those of the
					// previous question.
					answers = new List<string>();
					break;
				case "answer":
					if (triviaXml.HasAttributes) 
					{
						// Each attribute value of an answer element becomes one choice, in
						// document order.
						for(int i = 0; i < triviaXml.AttributeCount; i++)
						{
							triviaXml.MoveToAttribute(i);
							answers.Add(triviaXml.Value);
						}
					}
					break;
				}
				break;
			case XmlNodeType.EndElement:
				switch(nodeName)
				{
				case "question":
					// Appending at the end tag keeps _answers in step with _questions.
					_answers.Add(answers);
					break;
				}
				break;
			}
		}
		}
		catch (XmlException e)
		{
			// Malformed XML is logged and returns false; entries read before the error stay in the
			// lists.
			Debug.Log(string.Format("Error trying to parse the trivia. ({0})", e.Message));
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Returns 0 before any load has started, otherwise the download's progress fraction.
	/// </summary>
	public float GetProgress()
	{
		if(_strWWW != null)
			return _strWWW.progress;
		else
			return 0;
	}
	
	/// <summary>
	/// Needs a load to have started, because _strWWW is used without a null check.
	/// </summary>
	public bool IsDone()
	{
		return _strWWW.isDone;
	}
	
	public void StartLoadFromWeb (string configFile)
	{
		_configFile = configFile;
		// In the editor the file is read from a Deploy folder beside Assets; in a desktop player,
		// from two folders above the data path; on other platforms configFile is used as the URL
		// as given.
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) 
		{
			_strWWW = new WWW("file://" + Application.dataPath + "/../Deploy/" + FileUtil.GetFileName(configFile));
		} 
		else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer) 
		{
			_strWWW = new WWW ("file://" + Application.dataPath + "/../../" + FileUtil.GetFileName(configFile));    
		} 
		else 
		{
			_strWWW = new WWW(configFile);  
		}
	}
	
		/// <summary>
		/// Repeats the platform choice of StartLoadFromWeb using the stored _configFile, so
		/// StartLoadFromWeb must have run first.
		/// </summary>
		public void RetryLoadFromWeb ()
	{
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) 
		{
			_strWWW = new WWW("file://" + Application.dataPath + "/../Deploy/" + FileUtil.GetFileName(_configFile));
		} 
		else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer) 
		{
			_strWWW = new WWW ("file://" + Application.dataPath + "/../../" + FileUtil.GetFileName(_configFile));    
		} 
		else 
		{
			_strWWW = new WWW(_configFile);  
		}
	}
	
	/// <summary>
	/// Called by name through Invoke, so renaming it breaks the answer handlers.
	/// </summary>
	private void SetNextQuestion()
	{
		hotspotsEnabled = true;
		// Clears the right/wrong colours from the previous answer.
		_currentAnswers[2].color = _currentAnswers[1].color = _currentAnswers[0].color = defaultColor;
		_currentGlows[2].color = _currentGlows[1].color = _currentGlows[0].color = defaultColorGlow;
		
		string[] question = GetNewQuestion();
		_currentQuestion.text = question[0];
		// Labels are cleared first, so a question with two choices leaves slot 2 empty, and slot 2
		// is hidden below.
		for(int i = 0; i < _currentAnswers.Length; i++)
		{
			_currentAnswers[i].text = "";
		}
		// question[0] is the text, so choice i goes to slot i-1; a question with more than three
		// choices would index past the three slots.
		for(int i = 1; i < question.Length; i++)
		{
			_currentAnswers[i - 1].text = question[i];
		}
		
		// An empty third slot also makes ThirdAnswerButtonHandle ignore every event.
		if(_currentAnswers[2].text == "")
		{
			_currentAnswers[2].visible = false;
			_currentGlows[2].visible = false;
		}
		else
		{
			_currentAnswers[2].visible = true;
			_currentGlows[2].visible = true;
		}
	}
	
	/// <summary>
	/// MouseOver only plays the hover sound. DragOver, MouseOut and DragOut change colours only
	/// while hotspotsEnabled is true.
	/// </summary>
	private void FirstAnswerButtonHandle(System.Object sender, MouseEventArgs args)
	{
		switch(args.Type)
		{
		case MouseInteraction.MouseOver:
			AudioSource.PlayClipAtPoint(mouseOver, Camera.main.transform.position, .5f);
			break;
		case MouseInteraction.DragOver:
			if(hotspotsEnabled)
			{
				this._currentAnswers[0].color = overColor;
				this._currentGlows[0].color = overColorGlow;
			}
			break;
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			if(hotspotsEnabled)
			{
				this._currentAnswers[0].color = defaultColor;
				this._currentGlows[0].color = defaultColorGlow;
			}
			break;
		case MouseInteraction.MouseUp:
			if(hotspotsEnabled)
			{
				// Cleared before grading, so clicks ignored until SetNextQuestion sets it again.
				hotspotsEnabled = false;
				// Graded by comparing this label's text with the stored correct answer for the
				// displayed question.
				if(GetCorrectAnswer(_currentQuestion.text, _currentAnswers[0].text))
				{
					_currentAnswers[0].color = correctColor;
					_currentAnswers[2].color = _currentAnswers[1].color = incorrectColor;
					_currentGlows[0].color = correctColorGlow;
					_currentGlows[2].color = _currentGlows[1].color = incorrectColorGlow;
					AudioSource.PlayClipAtPoint(triviaRight, Camera.main.transform.position, .5f);
				}
				else
				{
					// After a wrong pick, the other two slots are tested so the right one still
					// shows correctColor. For example, picking A when B is correct gives B
					// correctColor and A and C incorrectColor. If both slots matched, the later
					// test's colours win.
					if(GetCorrectAnswer(_currentQuestion.text, _currentAnswers[1].text))
					{
						_currentAnswers[1].color = correctColor;
						_currentAnswers[2].color = _currentAnswers[0].color = incorrectColor;
						_currentGlows[1].color = correctColorGlow;
						_currentGlows[2].color = _currentGlows[0].color = incorrectColorGlow;
					}
					if(GetCorrectAnswer(_currentQuestion.text, _currentAnswers[2].text))
					{
						_currentAnswers[2].color = correctColor;
						_currentAnswers[1].color = _currentAnswers[0].color = incorrectColor;
						_currentGlows[2].color = correctColorGlow;
						_currentGlows[1].color = _currentGlows[0].color = incorrectColorGlow;
					}
					AudioSource.PlayClipAtPoint(triviaWrong, Camera.main.transform.position, .5f);
				}
				// After durationBetweenQuestions seconds (2 by default), Invoke calls
				// SetNextQuestion.
				Invoke("SetNextQuestion", durationBetweenQuestions);
			}
			break;
		}
	}
	
	/// <summary>
	/// Same flow as the first handler, for slot 1; after a wrong pick it tests slot 0, then slot 2.
	/// </summary>
	private void SecondAnswerButtonHandle(System.Object sender, MouseEventArgs args)
	{
		switch(args.Type)
		{
		case MouseInteraction.MouseOver:
			AudioSource.PlayClipAtPoint(mouseOver, Camera.main.transform.position, .5f);
			break;
		
		case MouseInteraction.DragOver:
			if(hotspotsEnabled)
			{
				this._currentAnswers[1].color = overColor;
				this._currentGlows[1].color = overColorGlow;
			}
			break;
			
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			if(hotspotsEnabled)
			{
				this._currentAnswers[1].color = defaultColor;
				this._currentGlows[1].color = defaultColorGlow;
			}
			break;
		case MouseInteraction.MouseUp:
			if(hotspotsEnabled)
			{
				hotspotsEnabled = false;
				if(GetCorrectAnswer(_currentQuestion.text, _currentAnswers[1].text))
				{
					_currentAnswers[1].color = correctColor;
					_currentAnswers[2].color = _currentAnswers[0].color = incorrectColor;
					_currentGlows[1].color = correctColorGlow;
					_currentGlows[2].color = _currentGlows[0].color = incorrectColorGlow;
					AudioSource.PlayClipAtPoint(triviaRight, Camera.main.transform.position, .5f);
				}
				else
				{
					if(GetCorrectAnswer(_currentQuestion.text, _currentAnswers[0].text))
					{
						_currentAnswers[0].color = correctColor;
						_currentAnswers[2].color = _currentAnswers[1].color = incorrectColor;
						_currentGlows[0].color = correctColorGlow;
						_currentGlows[2].color = _currentGlows[1].color = incorrectColorGlow;
					}
					if(GetCorrectAnswer(_currentQuestion.text, _currentAnswers[2].text))
					{
						_currentAnswers[2].color = correctColor;
						_currentAnswers[1].color = _currentAnswers[0].color = incorrectColor;
						_currentGlows[2].color = correctColorGlow;
						_currentGlows[1].color = _currentGlows[0].color = incorrectColorGlow;
					}
					AudioSource.PlayClipAtPoint(triviaWrong, Camera.main.transform.position, .5f);
				}
				Invoke("SetNextQuestion", durationBetweenQuestions);
			}
			break;
		}
	}
	
	/// <summary>
	/// Mirrors the other handlers for slot 2, but ignores every event while its text is empty, that
	/// is, when the question has only two choices.
	/// </summary>
	private void ThirdAnswerButtonHandle(System.Object sender, MouseEventArgs args)
	{
		if(_currentAnswers[2].text != "")
		{
		
			switch(args.Type)
			{
			case MouseInteraction.MouseOver:
				AudioSource.PlayClipAtPoint(mouseOver, Camera.main.transform.position, .5f);
				break;
			
			case MouseInteraction.DragOver:
				if(hotspotsEnabled)
				{
					this._currentAnswers[2].color = overColor;
					this._currentGlows[2].color = overColorGlow;
				}
				break;
				
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				if(hotspotsEnabled)
				{
					this._currentAnswers[2].color = defaultColor;
					this._currentGlows[2].color = defaultColorGlow;
				}
				break;
			case MouseInteraction.MouseUp:
				if(hotspotsEnabled)
				{
					hotspotsEnabled = false;
					if(GetCorrectAnswer(_currentQuestion.text, _currentAnswers[2].text))
					{
						_currentAnswers[2].color = correctColor;
						_currentAnswers[1].color = _currentAnswers[0].color = incorrectColor;
						_currentGlows[2].color = correctColorGlow;
						_currentGlows[1].color = _currentGlows[0].color = incorrectColorGlow;
						AudioSource.PlayClipAtPoint(triviaRight, Camera.main.transform.position, .5f);
					}
					else
					{
						if(GetCorrectAnswer(_currentQuestion.text, _currentAnswers[0].text))
						{
							_currentAnswers[0].color = correctColor;
							_currentAnswers[2].color = _currentAnswers[1].color = incorrectColor;
							_currentGlows[0].color = correctColorGlow;
							_currentGlows[2].color = _currentGlows[1].color = incorrectColorGlow;
						}
						if(GetCorrectAnswer(_currentQuestion.text, _currentAnswers[1].text))
						{
							_currentAnswers[1].color = correctColor;
							_currentAnswers[2].color = _currentAnswers[0].color = incorrectColor;
							_currentGlows[1].color = correctColorGlow;
							_currentGlows[2].color = _currentGlows[0].color = incorrectColorGlow;
						}
						AudioSource.PlayClipAtPoint(triviaWrong, Camera.main.transform.position, .5f);
					}
					Invoke("SetNextQuestion", durationBetweenQuestions);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Needs at least one parsed question. The int RandomRange excludes its upper bound, so the
	/// index runs from 0 to Count-1, and repeats are possible. It returns the text followed by the
	/// choices, e.g. {"2+2?","3","4"}.
	/// </summary>
	public static string[] GetNewQuestion()
	{
		int questionIndex = UnityEngine.Random.RandomRange(0, _questions.Count);
		
		string[] result = new string[(_answers[questionIndex].Count + 1)];
		result[0] = _questions[questionIndex];
		
		for(int i = 0; i < _answers[questionIndex].Count; i++)
			result[i + 1] = _answers[questionIndex][i];
		
		return result;
	}
	
	/// <summary>
	/// Tests every question with matching text, so it returns true if any of them lists
	/// answerToCheck as correct. An empty label text matches only an empty correct answer.
	/// </summary>
	public bool GetCorrectAnswer(string questionToCheck, string answerToCheck)
	{
		for(int i = 0; i < _questions.Count; i++)
		{
			if(questionToCheck == _questions[i])
			{
				if(_correctAnswers[i] == answerToCheck)
					return true;
			}
		}
		return false;
	}
}
