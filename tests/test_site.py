import re
import unittest
from harness import Browser


class SignInTest(unittest.TestCase):
    def test_visitor_signs_in_and_comes_back(self):
        b = Browser()
        b.open('Default.aspx')
        self.assertIn('/Login.aspx?ReturnUrl=%2fDefault.aspx', b.page.url)
        b.sign_in('nobody')
        self.assertIn('/Login.aspx', b.page.url, 'a name that UserInfo lacks stays unsigned')
        b.sign_in('admin')
        self.assertTrue(b.page.url.endswith('/Default.aspx'))
        self.assertIn('charset=utf-8', b.page.headers['Content-Type'])

    def test_home_form_opens_selplan(self):
        b = Browser()
        home = b.sign_in()
        self.assertIn('href="New.aspx"', home)
        action = re.search(r'<form action="([^"]+)" method="get"', home).group(1)
        names = re.findall(r'name="(\w+)"', home)
        self.assertEqual(['type', 'year', 'month', 'week'], names)
        b.open(action + '?type=1&year=2026&month=12&week=2')
        self.assertIn('查询计划', b.page.text)


if __name__ == '__main__':
    unittest.main()
