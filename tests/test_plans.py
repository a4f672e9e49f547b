import re
import unittest
from harness import Browser, db


class PlansTest(unittest.TestCase):
    @classmethod
    def setUpClass(cls):
        cls.b = Browser()
        cls.b.sign_in()

    def listed(self, query):
        """The plans that Selplan.aspx lists, by ID, with the page each links to."""
        return dict((int(i), page) for page, i in re.findall(r"href='(\w+)\.aspx\?ID=(\d+)'", self.b.open('Selplan.aspx?' + query)))

    def test_new_plan(self):
        id = self.b.new_plan('周计划一', '2026-12-06', '2026-12-12', '1')
        for text in ('周计划一', '12/06/2026', '12/12/2026', '周计划', 'admin', '总经办', 'lblVersion">0'):
            self.assertIn(text, self.b.page.text)
        self.assertEqual([(0, 0)], db('SELECT Status, Version FROM MisPlan WHERE ID=?', id))

    def test_empty_title_saves_nothing(self):
        count = db('SELECT count(*) FROM MisPlan')
        self.b.open('New.aspx')
        page = self.b.postback(TextTitle='', TextStartDate='2026-12-01', TextEndDate='2026-12-31', types='2', Button1='保存')
        self.assertIn("alert('标题不能为空')", page)
        self.assertEqual(count, db('SELECT count(*) FROM MisPlan'))

    def test_week_runs_sunday_to_saturday_and_matches_both_ends(self):
        week = self.b.new_plan('第二周', '2025-12-07', '2025-12-13', '1')
        longer = self.b.new_plan('长一天', '2025-12-07', '2025-12-14', '1')
        self.assertEqual('AddPlanInfo', self.listed('type=1&year=2025&month=12&week=2').get(week))
        self.assertNotIn(longer, self.listed('type=1&year=2025&month=12&week=2'))
        self.assertNotIn(week, self.listed('type=1&year=2025&month=12&week=1'))
        self.assertNotIn(week, self.listed('type=2&year=2025&month=12'))

    def test_month_runs_first_to_last_day(self):
        month = self.b.new_plan('十二月', '2025-12-01', '2025-12-31', '2')
        short = self.b.new_plan('少一天', '2025-12-01', '2025-12-30', '2')
        found = self.listed('type=2&year=2025&month=12')
        self.assertIn(month, found)
        self.assertNotIn(short, found)
        self.assertNotIn(month, self.listed('type=2&year=2025&month=11'))

    def test_custom_plan_found_by_start_or_end_month(self):
        custom = self.b.new_plan('跨月', '2025-10-20', '2025-11-03', '3')
        self.assertIn(custom, self.listed('type=3&year=2025&month=10'))
        self.assertIn(custom, self.listed('type=3&year=2025&month=11'))
        self.assertNotIn(custom, self.listed('type=3&year=2025&month=9'))

    def test_only_the_users_own_plans(self):
        other = self.b.new_plan('别人的', '2024-12-01', '2024-12-31', '2')
        db("UPDATE MisPlan SET Inputer='other' WHERE ID=?", other)
        self.assertNotIn(other, self.listed('type=2&year=2024&month=12'))


if __name__ == '__main__':
    unittest.main()
