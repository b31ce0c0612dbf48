/*
 * Loads the objectives XML once in its constructor and answers queries by XPath. A copy saved
 * under the persistent data path is preferred over the bundled resource. The get methods fill
 * caller-supplied structs or arrays through ref parameters. setCollectableObjectivesStatus edits a
 * Status attribute in memory and saves the whole document back, so later instances read the
 * changed copy.
 */
using UnityEngine;
using System.Xml;

public class XMLParser 
{

	XmlDocument xmlDoc;

	public XMLParser()
	{
		xmlDoc = new XmlDocument();
		// With no resolver, external DTDs and entities referenced by the XML are not fetched.
		xmlDoc.XmlResolver = null;
		readXML();
	}

	/// <summary>
	/// Maps an era to the element that holds its collectables; unlisted eras fall back to the
	/// Jurassic entry, as ObjectivesPath does for objectives.
	/// </summary>
	string CollectablePath(SectionManager.E_Era _Era)
	{
		switch(_Era)
		{
		case SectionManager.E_Era.E_JURASSIC_ERA: return "JE_Collectable";
		case SectionManager.E_Era.E_ROMAN_ERA: return "RE_Collectable";
		case SectionManager.E_Era.E_FUTURISTIC_ERA: return "FE_Collectable";
		case SectionManager.E_Era.E_NEWYORKCITY_ERA: return "NE_Collectable";
		case SectionManager.E_Era.E_SVARTALFNEIM_ERA: return "SE_Collectable";
		default: return "JE_Collectable";
		}
	}

	string ObjectivesPath(SectionManager.E_Era _Era)
	{
		switch(_Era)
		{
		case SectionManager.E_Era.E_JURASSIC_ERA: return "JE_Objectives";
		case SectionManager.E_Era.E_ROMAN_ERA: return "RE_Objectives";
		case SectionManager.E_Era.E_FUTURISTIC_ERA: return "FE_Objectives";
		case SectionManager.E_Era.E_NEWYORKCITY_ERA: return "NE_Objectives";
		case SectionManager.E_Era.E_SVARTALFNEIM_ERA: return "SE_Objectives";
		default: return "JE_Objectives";
		}
	}

	public void getCollectableProb(ref CollectablesProbability _struct)
	{
		XmlNode col_prob_node;

		col_prob_node = xmlDoc.SelectSingleNode("Application/OccurancceProbability/CollectablesGenerationDistance");
		// int.Parse throws on non-numeric text, and a missing node makes InnerText throw a
		// NullReferenceException.
		_struct.CollectablesGenerationDistance = int.Parse(col_prob_node.InnerText);

		col_prob_node = xmlDoc.SelectSingleNode("Application/OccurancceProbability/CollectablesProbalilty");
		_struct.CollectablesProbalilty = int.Parse(col_prob_node.InnerText);	

		col_prob_node = xmlDoc.SelectSingleNode("Application/OccurancceProbability/OccurancceProbabilityOfObjectivesCollectables");
		_struct.OccurancceProbabilityOfObjectivesCollectables = int.Parse(col_prob_node.InnerText);	

		col_prob_node = xmlDoc.SelectSingleNode("Application/OccurancceProbability/OccurancceProbabilityOfNonObjectivesCollectables");
		_struct.OccurancceProbabilityOfNonObjectivesCollectables = int.Parse(col_prob_node.InnerText);	
	}

	public void getChaseObjectives(ref ChaseObjective[] _Struct)
	{
		XmlNodeList chase_node;

		chase_node = xmlDoc.SelectNodes("Application/ChaseMeterObjectives/Objective");

		// The array is replaced, not filled, so its length always equals the number of Objective
		// nodes, or zero if there are none.
		_Struct = new ChaseObjective[chase_node.Count];

		for(int i=0; i<_Struct.Length; i++)
		{
			_Struct[i].objctvID 			= int.Parse(chase_node[i].Attributes["id"].Value);
			_Struct[i].objctvName 			= chase_node[i].Attributes["name"].Value;
			_Struct[i].objctvTxt 			= chase_node[i].Attributes["text"].Value;
			_Struct[i].objctvRewardType 	= chase_node[i].Attributes["RewardType"].Value;
			_Struct[i].objctvRewardAmount 	= chase_node[i].Attributes["RewardAmount"].Value;
			_Struct[i].objctvStatus 		= chase_node[i].Attributes["Status"].Value;
			_Struct[i].chaseDistance		= int.Parse(chase_node[i].Attributes["ChaseDistance"].Value);
		}
	}

	public void setCollectableObjectivesStatus(SectionManager.E_Era _Era, int _ObjectiveID, E_ObjectiveStatus _status, E_ObjectiveType _Type)
	{
		XmlNodeList collectableObjectives_node;

		// Chase objectives ignore the era: the list is swapped for the chase list before the
		// status is written.
		collectableObjectives_node = xmlDoc.SelectNodes("Application/CollectablesObjectives/"+ObjectivesPath(_Era)+"/Objective");

		if(_Type == E_ObjectiveType.E_Chase)
		{
			collectableObjectives_node = xmlDoc.SelectNodes("Application/ChaseMeterObjectives/Objective");
		}
			switch(_status)
			{
			case E_ObjectiveStatus.E_InProgress:
				// _ObjectiveID is a zero-based position in the node list and is not compared with
				// the id attribute; for example, 2 edits the third Objective node.
				collectableObjectives_node[_ObjectiveID].Attributes["Status"].Value = "InProgress";
				break;
				
			case E_ObjectiveStatus.E_Completed:
				collectableObjectives_node[_ObjectiveID].Attributes["Status"].Value = "Completed";
				break;

			case E_ObjectiveStatus.E_Claimed:
				collectableObjectives_node[_ObjectiveID].Attributes["Status"].Value = "Claimed";
				break;
			}
		// Saves even when _status matches no case, rewriting the file unchanged.
		writeXML();
	}

	void readXML()
	{
		// Once writeXML has run, this saved file shadows the resource for every later load.
		if(System.IO.File.Exists(Application.persistentDataPath + "/TR_Objectives.xml"))
		{
			MyDebug.Log("File Exists.");
			string _XMLContaints = System.IO.File.ReadAllText(Application.persistentDataPath+"/TR_Objectives.xml");
			xmlDoc.LoadXml(_XMLContaints);
		}
		else
		{
			MyDebug.Log("No File Found.");
			xmlDoc.LoadXml(Resources.Load("TR_Objectives").ToString());
		}
	}

	void writeXML()
	{	
		xmlDoc.Save(Application.persistentDataPath + "/TR_Objectives.xml");
	}

	public void getCollectableObjectives(ref CollectableObjective[] _Struct, SectionManager.E_Era _Era)
	{
		XmlNodeList collectable_node, collectableObjectives_node;

		// There is one node list per era: the collectable elements name the counts, and the
		// Objective elements hold them.
		collectable_node = xmlDoc.SelectNodes("Application/CollectablesObjectives/"+CollectablePath(_Era));
		collectableObjectives_node = xmlDoc.SelectNodes("Application/CollectablesObjectives/"+ObjectivesPath(_Era)+"/Objective");

		_Struct = new CollectableObjective[collectableObjectives_node.Count];

		for(int i=0; i<collectableObjectives_node.Count; i++)
		{
			_Struct[i].objctvID 			= int.Parse(collectableObjectives_node[i].Attributes["id"].Value);
			_Struct[i].objctvName 			= collectableObjectives_node[i].Attributes["name"].Value;
			_Struct[i].objctvTxt 			= collectableObjectives_node[i].Attributes["text"].Value;
			_Struct[i].objctvRewardType 	= collectableObjectives_node[i].Attributes["RewardType"].Value;
			_Struct[i].objctvRewardAmount 	= collectableObjectives_node[i].Attributes["RewardAmount"].Value;
			_Struct[i].objctvStatus 		= collectableObjectives_node[i].Attributes["Status"].Value;

			// One count per collectable element, in document order.
			_Struct[i].collectableCounts  	= new int[collectable_node.Count];

			for(int j=0; j<collectable_node.Count; j++)
			{
				// Each count is read from the objective attribute whose name is the collectable's
				// name attribute. With collectables named A and B, counts [0] and [1] come from
				// the objective's A and B attributes. A missing attribute throws.
				_Struct[i].collectableCounts[j] = int.Parse(collectableObjectives_node[i].Attributes[collectable_node[j].Attributes["name"].Value].Value);
			}
		}
	}
}
