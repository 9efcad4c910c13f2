/*
 * Operator metadata keyed by operator name. Each entry holds a category, a number and a result
 * type code, loaded by Manager from a CSV file. GetCategory returns "UnknowCategory" for
 * unregistered names.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace TestCaseGenerationTool
{
	public class OperatorInfo: Dictionary<string,Operator>
	{
		public void AddInfo(string name,string category,int num,int rtype){
			Operator op = new Operator(category,num,rtype);
			// A duplicate name throws ArgumentException from Dictionary.Add.
			base.Add(name,op);
		}
		public string GetCategory(string name){
			if(base.Keys.Contains(name)){
				return base[name].category;
			}else{
				return "UnknowCategory";
			}
		}
	}
	
	public class Operator
	{
		public string category;
		public int operatorNum;
		public int ResultType;
		public Operator(string c,int o,int rt){
			category = c;
			operatorNum = o;
			ResultType = rt;
		}
	}
	
}
